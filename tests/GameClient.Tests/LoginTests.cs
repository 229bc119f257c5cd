using Xunit;

public class LoginTests
{
    [Fact]
    public void StartSignInAndChooseAServerReachesTheMainMenu()
    {
        using (GameSession game = new GameSession())
        {
            string szScreen = game.SignIn();

            Assert.Contains("label_NickName  \"Player1\"", szScreen);
            Assert.Contains("label_Diamond  \"1000\"", szScreen);
            Assert.Contains("MainPage(Clone)", szScreen);
        }
    }
}
