using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests : PlayerTest
{
	[Fact]
	public void StartSetsNoUserHidesTheMovieAndShowsABulletin()
	{
		Run("frames 30");
		// With no user, the ID preference holds the text "null" rather than being unset.
		Assert.Equal("null", PlayerPrefs.GetString("ID"));
		Assert.False(Named("MovieTexture").activeSelf);
		// The server answers every .jpg or .png request with data/blank.png, so the expected width
		// of 4 is that image's and shows the bulletin arrived.
		Assert.Equal(4, Get<UnityEngine.UI.RawImage>("Bulletin").texture.width);
	}

	[Fact]
	public void NavigationShowsAndHidesTheWindows()
	{
		Run("send ButtonFunction Profile");
		Assert.True(Named("LoginWindow").activeSelf);
		Assert.False(Named("MainButton").activeSelf);
		Run("send ButtonFunction OpenSign");
		Assert.True(Named("SignWindow").activeSelf);
		Assert.False(Named("LoginWindow").activeSelf);
		// Profile toggles the login window, so pressing it twice leaves the window closed.
		Run("send ButtonFunction SignCancel", "send ButtonFunction Profile", "send ButtonFunction Profile");
		Assert.False(Named("SignWindow").activeSelf);
		Assert.False(Named("LoginWindow").activeSelf);
		PlayerPrefs.SetString("ID", "someone");
		Run("send ButtonFunction Profile");
		Assert.True(Named("ProfileWindow").activeSelf);
		Run("send ButtonFunction OpenModelList");
		Assert.True(Named("ModelGroup").activeSelf);
		Assert.False(Named("MainGroup").activeSelf);
		Assert.False(Named("ProfileWindow").activeSelf);
		Run("send ButtonFunction BackMainMode");
		Assert.False(Named("ModelGroup").activeSelf);
		Assert.True(Named("MainGroup").activeSelf);
		Assert.True(Named("MainButton").activeSelf);
	}

	[Fact]
	public void TutorialPagesAdvanceToTheNinthAndThenHide()
	{
		for (int page = 2; page <= 9; page++)
		{
			Run("send NextButton tutorial");
			Assert.Equal(page.ToString(), Get<UISprite>("tutorial/NextButton/Texture").spriteName);
			Assert.False(Named("tutorial/" + (page - 1)).activeSelf);
			Assert.True(Named("TutorialWord/" + page).activeSelf);
			Assert.False(Named("TutorialWord/" + (page - 1)).activeSelf);
		}
		// A click past the ninth page ends the tutorial and records that the first use is done.
		Run("send NextButton tutorial");
		Assert.Equal("NotFirst", PlayerPrefs.GetString("FirstUse"));
		Assert.False(Named("tutorial/NextButton").activeSelf);
	}

	[Fact]
	public void HoverMarkerPrints() => Assert.Equal("wd", Run("send Cube OnMouseEnter").Trim());

	[Fact]
	public void WebViewLogsLoadStartThenFinishOrFail()
	{
		string page = Path.Combine(Data, "page.html");
		File.WriteAllText(page, "<html></html>");
		Assert.Equal($"call onLoadStart : file://{page}\ncall onLoadFinish : file://{page}\n", Run("webview file://" + page));
		Assert.Contains("call onLoadFail : file:///nowhere.html", Run("webview file:///nowhere.html"));
	}

	[Fact]
	public void QuitEndsThePlayer()
	{
		StringWriter output = new StringWriter();
		// Quit comes first, so output that ends in Quit means the hover command after it never
		// ran.
		Console.SetIn(new StringReader("send ButtonFunction Quit\nsend Cube OnMouseEnter\n"));
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Program.Main();
		Console.SetOut(console);
		Assert.EndsWith("Quit\n", output.ToString());
	}

	[Fact]
	public void WebPagesOpenTheirAddresses()
	{
		Assert.Equal("OpenURL http://service.example/member_forget.html", Run("send ButtonFunction ForgetPassWord").Trim());
		Assert.Equal("OpenURL http://portal.example/index.php", Run("send ButtonFunction OpenBrowserGetModel").Trim());
	}

	[Fact]
	public void NetworkMessageShowsOnlyOffline()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("send ButtonFunction CheckNetWork");
		Assert.True(Named("NetWorkMessage").activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("send ButtonFunction CheckNetWork");
		Assert.False(Named("NetWorkMessage").activeSelf);
	}

	[Fact]
	public void CloseAdHidesTheBanner()
	{
		Run("send ButtonFunction CancelAD");
		Assert.False(Named("Banner").activeSelf);
	}

	[Fact]
	public void BillBoardFacesWorldForwardOnlyWhenItsParentTurns()
	{
		// Turning only the billboard itself must not make it realign.
		Named("BillBoard").transform.eulerAngles = new Vector3(0, 45, 0);
		Run("frames 1");
		Assert.Equal(45, Named("BillBoard").transform.eulerAngles.y);
		// Once Cube turns, the billboard must face world forward again.
		Named("Cube").transform.Rotate(0, 90, 0);
		Run("frames 1");
		Assert.Equal(Vector3.forward, Named("BillBoard").transform.forward);
	}

	[Fact]
	public void ViewportCameraTakesItsRectFromItsCorners()
	{
		Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), Get<Camera>("ViewportCamera").rect);
		Assert.Equal(0.5f, Get<Camera>("ViewportCamera").orthographicSize);
	}
}
