// Stand-in of NodeCanvas (ParadoxNotion): the host's part, as an example (`dotnet run --project Game.csproj -- nodecanvas`):
// an agent with a blackboard, and a save, a load, a convert and a call-method task executed on it, each printed.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ParadoxNotion.Design;
using UnityEngine;

namespace ParadoxNotion
{
	// The agent's variables by name: a task's variable that has a dataName is the blackboard's variable of that name.
	public class Blackboard : MonoBehaviour
	{
		readonly Dictionary<string, BBVariable> variables = new Dictionary<string, BBVariable>();

		public void Bind(ActionTask task)
		{
			foreach (FieldInfo f in task.GetType().GetFields())
			{
				BBVariable v = f.GetValue(task) as BBVariable;
				if (v == null || string.IsNullOrEmpty(v.dataName))
					continue;
				BBVariable known;
				if (variables.TryGetValue(v.dataName, out known) && f.FieldType.IsInstanceOfType(known))
					f.SetValue(task, known);
				else
					variables[v.dataName] = v;
			}
		}

		public string Show()
		{
			List<string> all = new List<string>();
			foreach (KeyValuePair<string, BBVariable> p in variables)
				all.Add(p.Key + "=" + p.Value.GetType().GetField("value").GetValue(p.Value));
			return string.Join(", ", all);
		}
	}

	public static class Host
	{
		// The first scene gives the profile's CEncryptTool; the example keeps its profile in a file of its own.
		public static void Run()
		{
			PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "nodecanvas-example.json");
			Scenes.Build("first");
			GameObject agent = new GameObject("Agent");
			Blackboard blackboard = agent.AddComponent<Blackboard>();
			ImageTextSetter setter = agent.AddComponent<ImageTextSetter>();
			Scenes.Wire(agent);

			SaveInt save = new SaveInt { valueA = new BBInt { dataName = "kills", value = 42 }, valueB = new BBString { value = "kills" } };
			LoadInt load = new LoadInt { valueA = new BBInt { dataName = "loaded" }, valueB = new BBString { value = "kills" } };
			ConvertIntToFloat convert = new ConvertIntToFloat { valueA = new BBFloat { dataName = "ratio" }, valueB = new BBInt { dataName = "loaded" } };
			CallMethod call = new CallMethod { objectName = new BBString { value = "Agent" }, objectMethod = new BBString { value = "SetText" }, methodParameter = new BBString { value = "任务完成" } };
			foreach (ActionTask task in new ActionTask[] { save, load, convert, call })
				blackboard.Bind(task);

			Debug.Log("SaveInt " + save.Execute() + ": kills in the profile = " + CEncryptTool.GetInt("kills", 0, true));
			Debug.Log("LoadInt " + load.Execute() + ": blackboard " + blackboard.Show());
			Debug.Log("ConvertIntToFloat " + convert.Execute() + ": blackboard " + blackboard.Show());
			Debug.Log("CallMethod " + call.Execute() + ": the agent's label = " + setter.label.text);
			File.Delete(PlayerPrefs.path);
		}
	}
}
