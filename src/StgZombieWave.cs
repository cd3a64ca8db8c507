/*
 * Describes one serializable zombie wave. The type and behaviour ids are looked up through
 * ZombieTypeManager to get display text, with an empty string when a lookup fails. The count and
 * interval properties draw a new random value on every read.
 */
using System;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class StgZombieWave
{
    public int type;
    public int behaviour;
    public float waveDelay;
    public int   minCount;
    public int   maxCount;
    public float minInterval;
    public float maxInterval;
    public float range;
    public Vector3 position = Vector3.zero;

    public string name
    {
        get
        {
            var t = ZombieTypeManager.GetZombieType(type);
            if (t != null)
                return t.name;
            return string.Empty;
        }
    }


    public string behaviourName
    {
        get
        {
            var t = ZombieTypeManager.GetZombieBehaviour(behaviour);
            if (t != null)
                return t.name;
            return string.Empty;
        }
    }

    public string behaviourIntro
    {
        get
        {
            var t = ZombieTypeManager.GetZombieBehaviour(behaviour);
            if (t != null)
                return t.describe;
            return string.Empty;
        }
    }


    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so the +1 lets maxCount itself be
    /// drawn: min 2 and max 4 gives 2, 3 or 4.
    /// </summary>
    public int count
    {
        get { return Random.Range( minCount, maxCount+1); }
    }

    /// <summary>
    /// The float overload of Random.Range includes both bounds.
    /// </summary>
    public float interval
    {
        get { return Random.Range( minInterval , maxInterval ); }
    }
}
