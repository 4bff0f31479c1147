using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class ControlTests : PlayerTest
{
	[Fact]
	public void GesturesTurnScaleAndMoveTheHeldModel()
	{
		Transform model = Named("Cube").transform;
		Run("send UserControl GetObj Cube");
		// Touches 30 pixels apart over three steps make a 60-pixel one-finger drag, which is
		// expected to turn the model 60 degrees about y.
		Gesture(2, step => (100 + 30 * step) + " 100");
		Assert.Equal(60, model.eulerAngles.y);
		// Finger spacing grows from 100 to 200 pixels, so scale x is expected to double to 2.
		Gesture(1, step => "100 100 " + (200 + 100 * step) + " 100");
		Assert.Equal(2, model.localScale.x);
		// Both fingers slide 100 pixels together with their spacing unchanged, a pan that should
		// leave x at 1.
		Gesture(1, step => (100 + 100 * step) + " 100 " + (300 + 100 * step) + " 100");
		Assert.Equal(1, model.position.x, 3);
		Run("send ButtonFunction OpenModelList");
		// With the model list open, a drag must no longer turn the model, so the angle stays 60.
		Gesture(1, step => (100 + 30 * step) + " 100");
		Assert.Equal(60, model.eulerAngles.y);
	}

	[Fact]
	public void GuidedTutorialCountsOnlyTheShownGesture()
	{
		TutorialManager tutorial = Get<TutorialManager>("TutorialManager");
		Run("send TutorialManager StepFunction", "frames 70");
		Assert.True(Named("Qrcode").activeSelf);
		Assert.Equal(new Vector2(0, 0), Get<RectTransform>("Code").anchoredPosition);
		Run("send TutorialManager StepFunction", "send UserControl GetObj Cube");
		Assert.True(Get<UserControl>("UserControl").TutorialMode);
		Gesture(21, step => (100 + 100 * step) + " 100 " + (300 + 100 * step) + " 100");
		Assert.Equal(3, tutorial.Step);
		Gesture(21, step => (100 + 100 * step) + " 100");
		Assert.Equal(4, tutorial.Step);
		Assert.True(Named("TouchPhaseTutorial/Move").activeSelf);
		// The same pan as before now moves Step from 4 to 5, after the one-finger drag has
		// advanced it to 4.
		Gesture(21, step => (100 + 100 * step) + " 100 " + (300 + 100 * step) + " 100");
		Assert.Equal(5, tutorial.Step);
		Gesture(21, step => "100 100 " + (200 + 100 * step) + " 100");
		Assert.Equal(6, tutorial.Step);
		Assert.False(Get<UserControl>("UserControl").TutorialMode);
	}

	/// <summary>A model server that sends 40 of the 100 bytes it announces, then stalls.</summary>
	static TcpListener StalledDownload()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		listener.AcceptSocketAsync().ContinueWith(accepted =>
		{
			// The connection is left open after 40 of the 100 announced bytes, so progress stays
			// at 40.
			accepted.Result.Receive(new byte[4096]);
			accepted.Result.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\n" + new string('x', 40)));
		});
		CachingLoad loader = Get<CachingLoad>("ModelLoader");
		loader.url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/slow.zip";
		Run("send ModelLoader DownloadAndCache", "frames 10");
		return listener;
	}

	[Fact]
	public void DownloadProgressShowsInTheProgressWindow()
	{
		using (StalledDownload().Server)
		{
			Assert.True(Named("ProgressWindow").activeSelf);
			Assert.Equal("40", Get<UnityEngine.UI.Text>("ProgressWindow/Text").text);
			Assert.Equal(2000, Get<LogoAutoRotate>("ProgressWindow/Logo").Speed);
		}
	}

	[Fact]
	public void CancelDownloadStopsTheProgressAndGivesBackControl()
	{
		using (StalledDownload().Server)
		{
			Get<UserControl>("UserControl").CanControl = false;
			Run("send ButtonFunction CancelDownload", "frames 1");
			Assert.False(Named("ProgressWindow").activeSelf);
			Assert.Equal("0", Get<UnityEngine.UI.Text>("ProgressWindow/Text").text);
			Assert.Equal(0, Get<LogoAutoRotate>("ProgressWindow/Logo").Speed);
			Assert.True(Get<UserControl>("UserControl").CanControl);
		}
	}
}
