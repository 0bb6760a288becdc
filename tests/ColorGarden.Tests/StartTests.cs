using Xunit;

namespace ColorGarden.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSignsInAndReachesTheLobbyAfterAgree()
        {
            using var session = new Session();
            session.WaitFor("Loader/TermsPopup/agreeButton");
            session.ToLobby();
            Assert.Equal("Garden", session.Text("Game/UI/WorldNavigationBar/worldTitle"));
            Assert.False(session.Shows("Loader"));
        }
    }
}
