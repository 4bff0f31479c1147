/*
 * Tests that drive the scene through scripted commands ("type", "send", "click", "frames") and
 * then check UI text, active states, PlayerPrefs, files and server answers. Each test covers one
 * feature: registration checks, login and logout, the catalog, item details, model loading and
 * caching, model deletion, favourites and the bulletin. Commands that reach the server are
 * followed by "frames 30", so the test waits before it checks the result.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerJobTests : PlayerTest
{
	[Fact]
	public void RegisterSendsAGoodAccountAndRejectsBadFields()
	{
		// The "N" format gives 32 hex digits with no hyphens, so each run registers a new address.
		string user = Guid.NewGuid().ToString("N") + "@mail.com";
		// The two passwords are long enough and match, so only the address can fail.
		Run("type Email bad-address", "type SignWindow/Password 12345678", "type PasswordAgain 12345678", "send ButtonFunction Sign");
		Assert.Equal("Email格式不對!", Get<Text>("SignMessage").text);
		// The address is now well formed and the password has four characters, so only the length
		// rule can fail.
		Run("type Email " + user, "type SignWindow/Password 1234", "send ButtonFunction Sign");
		Assert.Equal("密碼太短!請輸入8-12個字元", Get<Text>("SignMessage").text);
		// The length is now valid and the second entry differs, so only the matching rule can
		// fail.
		Run("type SignWindow/Password 12345678", "type PasswordAgain 87654321", "send ButtonFunction Sign");
		Assert.Equal("密碼輸入不一致請重新輸入!", Get<Text>("SignMessage").text);
		// Only the red channel is compared; Color.red.r is 1.
		Assert.Equal(Color.red.r, Get<Text>("SignMessage").color.r);
		Run("type SignWindow/Password " + Password, "type PasswordAgain " + Password, "send ButtonFunction Sign", "frames 30");
		Assert.True(Named("MessageBox/EmailMessage").activeInHierarchy);
		Run("send ButtonFunction UnActiveSelf Close");
		Assert.False(Named("MessageBox").activeSelf);
		// The password is escaped because it is sent in a query string. A login answer of
		// "login_success" shows that the account now exists on the server.
		Assert.Equal("login_success", Service("op=mlogin&fb_id=" + user + "&pswd=" + Uri.EscapeDataString(Password)));
	}

	[Fact]
	public void LogInSavesTheIdAndLoadsTheFavourites()
	{
		// Login is pressed with both fields still empty, so the first message is the empty-field
		// prompt.
		Run("send ButtonFunction Profile", "send ButtonFunction Login");
		Assert.Equal("請輸入帳號密碼", Get<Text>("LoginMessage").text);
		Run("type Account nobody@mail.com", "type LoginWindow/Password wrong", "send ButtonFunction Login", "frames 30");
		Assert.Equal("帳號或密碼錯誤，請重新輸入。", Get<Text>("LoginMessage").text);
		// The argument names the favourite that is then expected as the first child of the grid.
		string user = LogIn("103_BABY");
		Assert.Equal(user, PlayerPrefs.GetString("ID"));
		Assert.False(Named("LoginWindow").activeSelf);
		Assert.False(Named("FavoriteMessage").activeSelf);
		Assert.Equal("103_BABY", Named(Grid).transform.GetChild(0).gameObject.name);
	}

	[Fact]
	public void LogOutForgetsTheUserAndItsFavourites()
	{
		LogIn("103_BABY");
		Run("send ButtonFunction LogOut", "frames 1");
		// Logging out stores the literal string "null" under "ID"; it does not remove the key.
		Assert.Equal("null", PlayerPrefs.GetString("ID"));
		Assert.Equal(0, Named(Grid).transform.childCount);
		Assert.True(Named("FavoriteMessage").activeSelf);
	}

	[Fact]
	public void CatalogIsFetchedOnceIntoItems()
	{
		Run("send ButtonFunction Menu_Btn", "frames 30");
		Assert.True(Named("ScrollView").activeSelf);
		Transform items = Named("ScrollView/Content").transform;
		Assert.Equal(3, items.childCount);
		Assert.Equal("House", Get<UILabel>("ScrollView/Content/205_HOUSE/Title").text);
		// The photo texture is expected to be 4 pixels wide.
		Assert.Equal(4, Get<UITexture>("ScrollView/Content/205_HOUSE/Photo").mainTexture.width);
		Assert.Equal(1, Get<ItemInfo>("ScrollView/Content/205_HOUSE").version);
		// Menu_Btn is pressed twice more and the test waits again; the count must stay 3, so the
		// items are not added a second time.
		Run("send ButtonFunction Menu_Btn", "send ButtonFunction Menu_Btn", "frames 30");
		Assert.Equal(3, items.childCount);
	}

	[Fact]
	public void ClickingAnItemFillsTheDetails()
	{
		Run("send ButtonFunction Menu_Btn", "frames 30", "click ScrollView/Content/205_HOUSE");
		Assert.Equal("House", Get<UILabel>("MoreWindow/title").text);
		Assert.Equal("A small house.", Get<UILabel>("MoreWindow/content").text);
		Assert.NotNull(Get<UITexture>("MoreWindow/Photo").mainTexture);
		Assert.Equal(ModelUrl("205_HOUSE"), Get<ItemInfo>("MoreWindow/Show").url);
		Assert.Equal("205_HOUSE", Get<CachingLoad>("ModelLoader").AssetName);
		Assert.Equal(1, Get<CachingLoad>("ModelLoader").version);
	}

	[Fact]
	public void LoadingAModelInstantiatesItAndCachesItsBundle()
	{
		Run("send ButtonFunction Menu_Btn", "frames 30", "send ScrollView/Content/103_BABY ModelWindow", "send ButtonFunction LoadModel Load");
		// The progress window is checked before any frame passes, while the load is still running.
		Assert.True(Named("ProgressWindow").activeSelf);
		Run("frames 30");
		GameObject model = Named("103_BABY");
		Assert.Equal(new[] { "Body", "Head" }, new[] { model.transform.GetChild(0).gameObject.name, model.transform.GetChild(1).gameObject.name });
		Assert.False(Named("ProgressWindow").activeSelf);
		Assert.Equal(model, Get<GameObjectManerger>("GameObjectManerger").ObjectList.Single());
		Assert.Equal(ModelUrl("103_BABY"), Get<GameObjectManerger>("GameObjectManerger").ObjectUrlList.Single());
		// Each step moves x by 50 and keeps y at 100: step 0 gives "100 100" and step 1 gives "150
		// 100". The drag must leave the model turned to 50 degrees around y.
		Gesture(1, step => (100 + 50 * step) + " 100");
		Assert.Equal(50, model.transform.eulerAngles.y);
		// The first load must leave exactly one cache file. It is overwritten with text naming a
		// child "FromCache", so a second model with that child proves the next load reads the
		// cache.
		string cached = Directory.GetFiles(Path.Combine(Data, "Cache")).Single();
		File.WriteAllText(cached, "103_BABY Untagged FromCache");
		Run("send ScrollView/Content/103_BABY ModelWindow", "send ButtonFunction LoadModel Load", "frames 30");
		Assert.Equal("FromCache", Get<GameObjectManerger>("GameObjectManerger").ObjectList[1].transform.GetChild(0).gameObject.name);
	}

	[Fact]
	public void DeleteModelDestroysTheLoadedModels()
	{
		LoadModel("310_MOVIE");
		Assert.True(Named("MovieTexture").activeSelf);
		GameObject model = Get<GameObjectManerger>("GameObjectManerger").ObjectList.Single();
		Run("send ButtonFunction DeleteModel", "frames 1");
		// The reference was taken before the delete, so it can still be checked after the object
		// is destroyed.
		Assert.False(model.alive);
		Assert.Empty(Get<GameObjectManerger>("GameObjectManerger").ObjectList);
		Assert.Empty(Get<GameObjectManerger>("GameObjectManerger").ObjectUrlList);
		Assert.False(Named("MovieTexture").activeSelf);
		// After the delete, the movie object's material is expected to be named "Ready".
		Assert.Equal("Ready", Named("MovieTexture").renderer.material.name);
	}

	[Fact]
	public void FavouritesWindowNeedsALogin()
	{
		// With no stored ID, Favorit opens the login window, and a second press closes it. Once an
		// ID is set, the same button opens and closes the favourites window.
		Run("send ButtonFunction Favorit");
		Assert.True(Named("LoginWindow").activeSelf);
		Assert.False(Named("FavoritWindow").activeSelf);
		Run("send ButtonFunction Favorit");
		Assert.False(Named("LoginWindow").activeSelf);
		PlayerPrefs.SetString("ID", "someone");
		Run("send ButtonFunction Favorit");
		Assert.True(Named("FavoritWindow").activeSelf);
		Run("send ButtonFunction Favorit");
		Assert.False(Named("FavoritWindow").activeSelf);
	}

	[Fact]
	public void AddFavouriteSendsTheLoadedModelsUrl()
	{
		string user = LogIn();
		LoadModel("205_HOUSE");
		Run("send ButtonFunction AddFavorit 205_HOUSE", "frames 30");
		Assert.Contains("\"AssetName\":\"205_HOUSE\"", Favorites(user));
	}

	[Fact]
	public void DeleteFavouriteRemovesItFromTheServerAndTheList()
	{
		string user = LogIn("103_BABY");
		// The confirm window is opened and then cancelled, so the favourite stays on the server.
		Run("send " + Grid + "/103_BABY/Delete DeleteFavoriteCheck", "send ButtonFunction CancelDeleteFavoriteCheck");
		Assert.False(Named("DeleteFavoriteWindow").activeSelf);
		Run("send " + Grid + "/103_BABY/Delete DeleteFavoriteCheck");
		Assert.True(Named("DeleteFavoriteWindow").activeSelf);
		Run("send ButtonFunction DeleteFavorite", "frames 30");
		Assert.Equal(0, Named(Grid).transform.childCount);
		Assert.False(Named("DeleteFavoriteWindow").activeSelf);
		Assert.Equal("[]", Favorites(user));
	}

	[Fact]
	public void DeleteModeDeletesTheChosenFavouritesAndReloads()
	{
		string user = LogIn("103_BABY", "205_HOUSE");
		Run("send ButtonFunction Favorit", "frames 1", "send FavoriteVerticalScrollView DeleteFavoriteMode");
		Assert.True(Named("CancelDeleteMode").activeSelf);
		Assert.False(Named("DeleteMode").activeSelf);
		// Clicking in delete mode marks the item, and its deleting icon is shown.
		Run("click " + Grid + "/103_BABY");
		Assert.True(Named(Grid + "/103_BABY/DeletingIconFront").activeSelf);
		Run("send ButtonFunction SendDeleteOBJ", "frames 30");
		Assert.DoesNotContain("103_BABY", Favorites(user));
		// After the reload, only the unmarked favourite is left in the grid.
		Assert.Equal("205_HOUSE", Named(Grid).transform.GetChild(0).gameObject.name);
		Assert.Equal(1, Named(Grid).transform.childCount);
		Run("send CancelDeleteMode OutDeleteFavoriteMode");
		Assert.True(Named("DeleteMode").activeSelf);
		Assert.False(Named("CancelDeleteMode").activeSelf);
	}

	[Fact]
	public void BulletinOpensItsInfoUrlOnlyOnceLoaded()
	{
		// The engine is reset and the scene rebuilt, so no frame has passed yet. Before the
		// bulletin has loaded, the button returns no output; after 30 frames it issues an OpenURL
		// for one of five numbered pages.
		Engine.Reset();
		Scene.Build();
		Assert.Equal("", Run("send Bulletin GoBulletinUrl"));
		Assert.Matches(@"OpenURL http://portal\.example/bulletin/[1-5]\.html", Run("frames 30", "send Bulletin GoBulletinUrl"));
		Run("send Bulletin CancelBulletin");
		Assert.False(Named("Bulletin").activeSelf);
	}
}
