using System;
using System.IO;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

public class DeviceTests : PlayerTest
{
	string Picture(string name, int width, int height, byte[] rgba = null)
	{
		string path = Path.Combine(Data, name);
		using FileStream file = File.Create(path);
		// With no pixels given, the image is all-zero RGBA at four bytes per pixel.
		new ImageWriter().WritePng(rgba ?? new byte[width * height * 4], width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
		return path;
	}

	[Fact]
	public void AlbumPhotoIsPlacedByItsAspectThenPinchedDraggedAndFixed()
	{
		Picture("older.png", 100, 100);
		// The later write time makes the 200 by 100 picture the one placed, and its 2:1 aspect
		// shows in the expected 600 by 300 scale.
		File.SetLastWriteTimeUtc(Picture("newest.png", 200, 100), DateTime.UtcNow.AddMinutes(1));
		Run("send ButtonFunction Album", "frames 5");
		Transform image = Named("AlbumImage").transform;
		Assert.True(Named("AlbumImage").activeSelf);
		Assert.Equal(new Vector3(600, 1, 300), image.localScale);
		Assert.True(Get<AlbumImageControl>("AlbumImageControl").CanControl);
		Assert.False(Get<UserControl>("UserControl").CanControl);
		Assert.True(Named("AlbumImageCheck").activeSelf);
		// Finger spacing grows 100, 210, 240, and width is expected to go from 600 to 700 with the
		// 2:1 aspect kept.
		Gesture(2, step => step == 0 ? "500 300 600 300" : step == 1 ? "445 300 655 300" : "430 300 670 300");
		Assert.Equal(new Vector3(700, 1, 350), image.localScale);
		Gesture(1, step => (500 + 30 * step) + " 300 " + (600 + 30 * step) + " 300");
		Assert.True(image.position.x > 0);
		float x = image.position.x;
		// Step 0 has a single touch, so only the two 30-pixel two-finger steps should move the
		// photo.
		Gesture(3, step => step == 0 ? "100 300" : (100 + 30 * step) + " 300 " + (200 + 30 * step) + " 300");
		Assert.Equal(x + 2 * 10f / 30, image.position.x, 4);
		Assert.Equal(new Vector3(700, 1, 350), image.localScale);
		Run("send ButtonFunction AlbumImageCheck");
		Assert.False(Get<AlbumImageControl>("AlbumImageControl").CanControl);
		Assert.False(Named("AlbumImageCheck").activeSelf);
		// Once the photo is fixed, the same pinch must leave the scale at 700 by 350.
		Gesture(2, step => step == 0 ? "500 300 600 300" : step == 1 ? "445 300 655 300" : "430 300 670 300");
		Assert.Equal(new Vector3(700, 1, 350), image.localScale);
	}

	[Fact]
	public void ChangeCameraStartsTheBackCameraThenSwitches()
	{
		CamTexture1 camera = Get<CamTexture1>("WebCamTexture");
		Run("send ButtonFunction ChangeCamera");
		Assert.True(camera.ActionCam.isPlaying);
		Assert.Equal("Back Camera", camera.ActionCam.deviceName);
		Assert.Same(camera.ActionCam, Named("WebCamTexture").renderer.material.mainTexture);
		Run("send ButtonFunction ChangeCamera");
		Assert.Equal("Front Camera", camera.ActionCam.deviceName);
		Assert.True(camera.ActionCam.isPlaying);
	}

	[Fact]
	public void ScanningAQrCodeLoadsItsModel()
	{
		Environment.SetEnvironmentVariable("WEBCAM_IMAGE", Picture("blank.png", 64, 64));
		Run("send ButtonFunction ScanQrCode", "frames 5");
		// A blank image holds no code, so no asset name may be set, whether null or empty.
		Assert.Equal("", Get<CachingLoad>("ModelLoader").AssetName ?? "");
		PixelData code = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200 } }.Write(ModelUrl("205_HOUSE"));
		Environment.SetEnvironmentVariable("WEBCAM_IMAGE", Picture("code.png", code.Width, code.Height, code.Pixels));
		Run("send ButtonFunction MainButtonFunction QrCodeSmallButton", "frames 30");
		Assert.False(Named("MainIcon").activeSelf);
		Assert.Equal("205_HOUSE", Get<CachingLoad>("ModelLoader").AssetName);
		Assert.Equal("http://models.example//3d/models3d/205_HOUSE.unity3d", Get<CachingLoad>("ModelLoader").url);
		Assert.Equal("Walls", Get<GameObjectManerger>("GameObjectManerger").ObjectList[0].transform.GetChild(0).gameObject.name);
	}

	[Fact]
	public void ScreenshotsAreSavedAndCounted()
	{
		Run("send ButtonFunction MainButtonFunction ShotButton");
		Assert.Single(Directory.GetFiles(Data, "*.png"));
		Run("send ButtonFunction MainButtonFunction CountShotSmallButton");
		Assert.Equal("1", Get<UnityEngine.UI.Text>("TakeShot").text);
	}
}
