/*
 * Checks that Start loads all 120 zodiac rows and the saved player, and that item codes
 * round-trip.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTablesAndPlayer()
    {
        TestGame.Start();
        Assert.Equal(120, StaticData.Instance.ZodiacDictionary.Count);
        Assert.Equal("Orion", Profile.Instance.user.userName);
        Assert.Equal("3_101_5", UserItemData.CreateFrom("3_101_5").To_String());
    }
}
