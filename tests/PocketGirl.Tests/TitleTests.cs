using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void B1_TitleScreenShowsAfterTheSplash()
	{
		Scenes.Start();
		TitleManager title = Scenes.Title();
		Engine.Run(2f);
		Assert.True(title.logoSet.activeSelf);
		Assert.Equal("-", Program.Bgm());

		Engine.Run(10f);
		Assert.False(title.logoSet.activeSelf);
		Assert.False(title.attentionSet.activeSelf);
		Assert.Equal("TITLE", Program.Bgm());
		float alpha = title.startImg.color.a;
		Engine.Run(0.5f);
		Assert.NotEqual(alpha, title.startImg.color.a);
	}

	[Fact]
	public void B2_StartGoesToOpeningOnANewSaveAndToGameMainOnASavedGame()
	{
		Scenes.Start();
		TitleManager title = Scenes.Title();
		title.PushStart();
		Engine.Frame();
		Assert.Equal("Opening", Application.loadedLevelName);

		Scenes.Data.saveData.firstFlg = false;
		Scenes.Data.SaveAllData();
		Engine.Reset(keepSavedPrefs: true);
		title = Scenes.Title();
		title.PushStart();
		Engine.Frame();
		Assert.Equal("GameMain", Application.loadedLevelName);
	}
}
