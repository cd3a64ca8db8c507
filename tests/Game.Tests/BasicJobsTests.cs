using System;
using System.IO;
using System.Reflection;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;
using Xunit;

// Team LIBS (issue 2 item 7): the jobs that need only the engine and its libraries.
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
		new SaveBoolean { valueA = new BBBool { value = true }, valueB = new BBString { value = "b" } }.Execute();
		new SaveInt { valueA = new BBInt { value = -42 }, valueB = new BBString { value = "i" } }.Execute();
		new SaveFloat { valueA = new BBFloat { value = 2.5f }, valueB = new BBString { value = "f" } }.Execute();
		new SaveString { valueA = new BBString { value = "僵尸 7" }, valueB = new BBString { value = "s" } }.Execute();
		Assert.Equal("僵尸 7", CEncryptTool.GetString("s"));

		LoadBoolean lb = new LoadBoolean { valueB = new BBString { value = "b" } };
		LoadInt li = new LoadInt { valueB = new BBString { value = "i" } };
		LoadFloat lf = new LoadFloat { valueB = new BBString { value = "f" } };
		LoadString ls = new LoadString { valueB = new BBString { value = "s" } };
		lb.Execute();
		li.Execute();
		lf.Execute();
		ls.Execute();
		Assert.True(lb.valueA.value);
		Assert.Equal(-42, li.valueA.value);
		Assert.Equal(2.5f, lf.valueA.value);
		Assert.Equal("僵尸 7", ls.valueA.value);

		// An empty key leaves the variable as it was.
		LoadInt none = new LoadInt { valueA = new BBInt { value = 9 }, valueB = new BBString { value = "" } };
		none.Execute();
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
		new CallMethod
		{
			objectName = new BBString { value = "Target" },
			objectMethod = new BBString { value = "Hit" },
			methodParameter = new BBString { value = "42" },
		}.Execute();
		Assert.Equal("42", r.got);

		// An inactive object is not found.
		r.got = null;
		r.gameObject.SetActive(false);
		new CallMethod
		{
			objectName = new BBString { value = "Target" },
			objectMethod = new BBString { value = "Hit" },
			methodParameter = new BBString { value = "1" },
		}.Execute();
		Assert.Null(r.got);
	}

	[Fact]
	public void EncryptedValueSurvivesARestart()
	{
		CEncryptTool.SetObject("score", 1234);
		CEncryptTool.SetString("name", "玩家");
		Assert.DoesNotContain("1234", File.ReadAllText(world.prefsPath));

		world.Boot();

		Assert.Equal(1234, CEncryptTool.GetInt("score"));
		Assert.Equal("玩家", CEncryptTool.GetString("name"));
		Assert.Equal(5, CEncryptTool.GetInt("missing", 5));
	}

	[Fact]
	public void ScreenFitComponentsFollowTheScreenAspect()
	{
		GameObject go = new GameObject("fit");
		go.SetActive(false);
		ScaleByUIRatio ratio = go.AddComponent<ScaleByUIRatio>();
		ratio.scaleX = 2f;
		ratio.pow = 2f;
		go.SetActive(true);
		// 1280 x 720 is 16:9: the factor is scaleX (scaleY) raised to pow; z follows x.
		Assert.Equal(4f, go.transform.localScale.x, 3);
		Assert.Equal(1f, go.transform.localScale.y, 3);
		Assert.Equal(4f, go.transform.localScale.z, 3);

		GameObject fx = new GameObject("fx");
		fx.AddComponent<ScaleByUIFullX>();
		// 100 units span 640 * 1280 / 720 = 1137.8.
		Assert.Equal(11.378f, fx.transform.localScale.y, 3);
		GameObject fy = new GameObject("fy");
		fy.SetActive(false);
		fy.AddComponent<ScaleByUIFullY>().IsConstraint = false;
		fy.SetActive(true);
		GameObject off = new GameObject("off");
		off.transform.localPosition = new Vector3(1f, 2f, 3f);
		off.SetActive(false);
		OffsetByPercent offset = off.AddComponent<OffsetByPercent>();
		offset.percentX = 0.5f;
		offset.percentY = -0.25f;
		off.SetActive(true);
		GameObject cam = new GameObject("cam");
		cam.SetActive(false);
		cam.AddComponent<ScaleCamSizeByUIRatio>().size = 4f;
		cam.GetComponent<ScaleCamSizeByUIRatio>().Inverse = true;
		cam.AddComponent<ScaleFovByUIRatio>().fov = 60f;
		cam.SetActive(true);

		// On a 4:3 screen (0.75 of 16:9) each one sets itself again.
		Screen.SetResolution(1024, 768, true);
		Engine.Step();
		Assert.Equal(2.25f, go.transform.localScale.x, 3);
		Assert.Equal(0.5625f, go.transform.localScale.y, 3);
		Assert.Equal(8.533f, fx.transform.localScale.y, 3);
		Assert.Equal(8.533f, fy.transform.localScale.x, 3);
		Assert.Equal(6.4f, fy.transform.localScale.y, 3);
		Assert.Equal(426.67f, off.transform.localPosition.x, 2);
		Assert.Equal(-160f, off.transform.localPosition.y, 3);
		Assert.Equal(3f, off.transform.localPosition.z, 3);
		Assert.Equal(5.333f, cam.GetComponent<Camera>().orthographicSize, 3);
		Assert.Equal(44.05f, cam.GetComponent<Camera>().fieldOfView, 2);
	}

	[Fact]
	public void CameraFPSCountsTheFramesOfEachSecond()
	{
		Engine.Step(8, 0.25f);
		CameraFPS fps = new GameObject("fps").AddComponent<CameraFPS>();
		FieldInfo shown = typeof(CameraFPS).GetField("fps", BindingFlags.Instance | BindingFlags.NonPublic);

		// No second is over yet, whenever the counter starts.
		Engine.Step(4, 0.25f);
		Assert.Equal(0, shown.GetValue(fps));
		Engine.Step(1, 0.25f);
		Assert.Equal(5, shown.GetValue(fps));
		// The game's time scale does not slow it.
		Time.timeScale = 0f;
		Engine.Step(5, 0.25f);
		Assert.Equal(5, shown.GetValue(fps));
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
	}
}
