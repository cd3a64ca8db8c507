// Stand-in of NGUI 2.x: UIFont (a bitmap font asset; the art is not here).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
