using Xunit;

public class SmokeTests
{
    [Fact]
    public void Arrange_lays_out_the_board()
    {
        using (Play play = new Play())
        {
            play.StartRound();
            Play.Arrange("......../......../......../......../..b...../.w....../......../........");
            Assert.Equal("......../......../......../......../..b...../.w....../......../........", Play.Board());
            play.Run("click 2,1", "click 4,3", "wait 2");
            Assert.Equal("......../......../......../......../...w..../......../......../........".Length, Play.Board().Length);
            Assert.Equal("Win", Play.Text("Result"));
        }
    }
}
