using Xunit;
public class SmokeTest
{
    [Fact]
    public void MainMenuLoads()
    {
        TestGame.NewGame();
        Assert.True(TestGame.Panel<MainPanel>(PanelType.MainPanel).gameObject.activeSelf);
    }
}
