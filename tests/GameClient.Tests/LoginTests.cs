/*
 * Drives a running game through sign-in with typed touches and screen waits. It covers the plain
 * SignIn path and the typed-account login that the GAMECLIENT_TEST_LOGIN=1 setting switches on. It
 * also checks that bad account names are refused and that a second session with the same account
 * pushes out the first. Screen text is matched against dumped lines made of an object name, two
 * spaces and a quoted label.
 */
using Xunit;

public class LoginTests
{
    [Fact]
    public void StartSignInAndChooseAServerReachesTheMainMenu()
    {
        using (GameSession game = new GameSession())
        {
            // SignIn returns the screen text from when the main page is reached, so the nickname
            // and the 1000 diamonds can be checked in that one string.
            string szScreen = game.SignIn();

            Assert.Contains("label_NickName  \"Player1\"", szScreen);
            Assert.Contains("label_Diamond  \"1000\"", szScreen);
            Assert.Contains("MainPage(Clone)", szScreen);
        }
    }

    [Fact]
    public void TestAccountLoginSignsInTheTypedAccountAndReachesTheMainMenu()
    {
        // The third argument switches on the typed-account panel; the first two stay null here,
        // and the last test uses the second to tie one session to another.
        using (GameSession game = new GameSession(null, null, "GAMECLIENT_TEST_LOGIN=1"))
        {
            game.WaitFor("LoginPanel(Clone)");
            game.Touch("type obj_AccountInput player1");
            game.Touch("click onclick_LoginBtn");
            game.WaitFor("SingleServer(Clone)");
            // A click on the server-list row finishes the login, and the bottom bar of the main
            // page proves it.
            game.Touch("click SingleServer(Clone)");

            Assert.Contains("label_NickName  \"Player1\"", game.WaitFor("MainPageButtom(Clone)"));
        }
    }

    [Theory]
    [InlineData("")]
    [InlineData("ab_1")]
    public void TestAccountLoginWarnsOfAnEmptyAccountOrOneWithASymbolThenTakesAGoodOne(string szAccount)
    {
        using (GameSession game = new GameSession(null, null, "GAMECLIENT_TEST_LOGIN=1"))
        {
            game.WaitFor("LoginPanel(Clone)");
            // The empty name and the name with an underscore both lead to the same warning, and
            // the server list must not appear.
            game.Touch("type obj_AccountInput " + szAccount);
            game.Touch("click onclick_LoginBtn");

            Assert.DoesNotContain("ServerList", game.WaitFor("The account may only have letters and numbers."));
            // Btn1 closes the warning, and a good name typed afterwards still reaches the server
            // list, so a refusal leaves the panel usable.
            game.Touch("click Btn1");
            game.WaitFor("LoginPanel(Clone)");
            game.Touch("type obj_AccountInput player1");
            game.Touch("click onclick_LoginBtn");
            game.WaitFor("SingleServer(Clone)");
        }
    }

    [Fact]
    public void TheSameAccountSigningInOnASecondGameSendsTheFirstBackToTheStartPage()
    {
        using (GameSession first = new GameSession())
        {
            first.SignIn();
            // The second session is built from the first, so it signs in the same account while
            // the first is still on the main page.
            using (GameSession second = new GameSession(null, first))
            {
                second.SignIn();

                // Only the first game gets the notice; after Btn1 it must be back at the start
                // page, while the second stays on the main page.
                first.WaitFor("Your account has signed in on another device.");
                first.Touch("click Btn1");
                string szScreen = first.WaitFor("onclick_Start");
                Assert.DoesNotContain("MainPage(Clone)", szScreen);
                Assert.Contains("MainPage(Clone)", second.Screen());
            }
        }
    }
}
