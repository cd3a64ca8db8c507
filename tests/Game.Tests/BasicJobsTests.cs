using System;
using System.IO;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Xunit;

// The jobs that need only the engine and its libraries.
public class BasicJobsTests : IDisposable
{
	readonly GameWorld world = new GameWorld(false);

	public BasicJobsTests()
	{
		Scenes.Build("first");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	public class Receiver : MonoBehaviour
	{
		public string got;

		void Hit(string value)
		{
			got = value;
		}
	}

	[Fact]
	public void TasksSaveAndLoadEachTypeThroughCEncryptTool()
	{
		// Each task ends, so its graph moves on.
		Assert.Equal(Status.Success, new SaveBoolean { valueA = new BBBool { value = true }, valueB = new BBString { value = "b" } }.Execute());
		Assert.Equal(Status.Success, new SaveInt { valueA = new BBInt { value = -42 }, valueB = new BBString { value = "i" } }.Execute());
		Assert.Equal(Status.Success, new SaveFloat { valueA = new BBFloat { value = 2.5f }, valueB = new BBString { value = "f" } }.Execute());
		Assert.Equal(Status.Success, new SaveString { valueA = new BBString { value = "僵尸 7" }, valueB = new BBString { value = "s" } }.Execute());
		Assert.Equal("僵尸 7", CEncryptTool.GetString("s"));

		LoadBoolean lb = new LoadBoolean { valueB = new BBString { value = "b" } };
		LoadInt li = new LoadInt { valueB = new BBString { value = "i" } };
		LoadFloat lf = new LoadFloat { valueB = new BBString { value = "f" } };
		LoadString ls = new LoadString { valueB = new BBString { value = "s" } };
		Assert.Equal(Status.Success, lb.Execute());
		Assert.Equal(Status.Success, li.Execute());
		Assert.Equal(Status.Success, lf.Execute());
		Assert.Equal(Status.Success, ls.Execute());
		Assert.True(lb.valueA.value);
		Assert.Equal(-42, li.valueA.value);
		Assert.Equal(2.5f, lf.valueA.value);
		Assert.Equal("僵尸 7", ls.valueA.value);

		// An empty key leaves the variable as it was.
		LoadInt none = new LoadInt { valueA = new BBInt { value = 9 }, valueB = new BBString { value = "" } };
		Assert.Equal(Status.Success, none.Execute());
		Assert.Equal(9, none.valueA.value);
	}

	[Fact]
	public void ConvertTasksTruncateAndEnd()
	{
		ConvertFloatToInt toInt = new ConvertFloatToInt { valueB = new BBFloat { value = -2.9f } };
		Assert.Equal(Status.Success, toInt.Execute());
		Assert.Equal(-2, toInt.valueA.value);

		ConvertIntToFloat toFloat = new ConvertIntToFloat { valueB = new BBInt { value = 7 } };
		Assert.Equal(Status.Success, toFloat.Execute());
		Assert.Equal(7f, toFloat.valueA.value);
	}

	[Fact]
	public void CallMethodSendsTheParameterToTheNamedObject()
	{
		Receiver r = new GameObject("Target").AddComponent<Receiver>();
		Assert.Equal(Status.Success, new CallMethod
		{
			objectName = new BBString { value = "Target" },
			objectMethod = new BBString { value = "Hit" },
			methodParameter = new BBString { value = "42" },
		}.Execute());
		Assert.Equal("42", r.got);

		// An inactive object is not found.
		r.got = null;
		r.gameObject.SetActive(false);
		Assert.Equal(Status.Failure, new CallMethod
		{
			objectName = new BBString { value = "Target" },
			objectMethod = new BBString { value = "Hit" },
			methodParameter = new BBString { value = "1" },
		}.Execute());
		Assert.Null(r.got);
	}

	[Fact]
	public void EncryptedValueSurvivesARestart()
	{
		// A text longer than the thirty-two padded chars of the first scene's tables.
		string name = "玩家 USER1234, a name longer than the thirty-two padded chars";
		CEncryptTool.SetObject("score", 1234);
		CEncryptTool.SetString("name", name);
		Assert.DoesNotContain("1234", File.ReadAllText(world.prefsPath));
		Assert.Equal(string.Empty, CEncryptTool.DecodeString("xyz"));

		world.Boot();

		Assert.Equal(1234, CEncryptTool.GetInt("score"));
		Assert.Equal(name, CEncryptTool.GetString("name"));
		Assert.Equal(5, CEncryptTool.GetInt("missing", 5));
	}

	// J31: the menu scene's screen-fit components, as it places them, set their objects and set them again for a new screen.
	[Fact]
	public void MenuSceneFitsItsCameraBackdropAndTopBarToTheScreen()
	{
		Constants.isTutorial = false;
		Scenes.Build("MenuScene");
		Menu menu = Menu.INSTANCE;
		menu.mBg.Show();
		Engine.Step();
		Camera camera = menu.mCameraController.sceneCamera.GetComponent<Camera>();
		// 1280 x 720 is 16:9: the camera keeps its size; 100 units of backdrop span 640 * 1280 / 720 = 1137.8.
		Assert.Equal(3f, camera.orthographicSize, 3);
		Assert.Equal(11.378f, menu.mBg.transform.localScale.x, 3);
		Assert.Equal(320f, menu.mTopbar.transform.localPosition.y, 3);

		// On a 4:3 screen (0.75 of 16:9).
		Screen.SetResolution(1024, 768, true);
		Engine.Step();
		Assert.Equal(2.25f, camera.orthographicSize, 3);
		Assert.Equal(8.533f, menu.mBg.transform.localScale.x, 3);
	}

	[Fact]
	public void CTweenTransformRunsThereAndBackAlongItsPath()
	{
		Transform from = new GameObject("from").transform;
		Transform to = new GameObject("to").transform;
		to.position = new Vector3(10f, 0f, 0f);
		to.localScale = new Vector3(2f, 2f, 2f);
		GameObject go = new GameObject("mover");
		CTweenTransform tween = go.AddComponent<CTweenTransform>();
		tween.fromT = from;
		tween.toT = to;
		tween.duration = 1f;
		tween.isWorldTransform = true;
		tween.reverseType = ReverseType.Mirror_Reverse;

		Engine.Step(5, 0.1f);
		Assert.Equal(10f, go.transform.position.x, 3);
		Assert.Equal(2f, go.transform.localScale.x, 3);
		Engine.Step(5, 0.1f);
		Assert.Equal(0f, go.transform.position.x, 3);
		Assert.False(tween.enabled);

		// A Plane curve bends off the straight line, perpendicular to BezierUp and the path, and ends at toT.
		tween.bezierLineType = BezierLineType.Plane;
		tween.reverseType = ReverseType.No_Reverse;
		tween.BezierUp = Vector3.up;
		tween.BezierLength1 = 0.4f;
		tween.BezierLength2 = 0.6f;
		tween.BezierRadius1 = 4f;
		tween.BezierRadius2 = 4f;
		tween.begin();
		Engine.Step(5, 0.1f);
		Assert.Equal(5f, go.transform.position.x, 3);
		Assert.Equal(-3f, go.transform.position.z, 3);
		Engine.Step(5, 0.1f);
		Assert.Equal(10f, go.transform.position.x, 3);
		Assert.Equal(0f, go.transform.position.z, 3);

		// Near the start the first control point pulls hardest: with the second one on the line, 0.3 of the way is
		// 3 * 0.7 * 0.7 * 0.3 * 4 off it.
		tween.BezierRadius2 = 0f;
		tween.begin();
		Engine.Step(3, 0.1f);
		Assert.Equal(-1.764f, go.transform.position.z, 3);
	}
}
