/*
 * Loads the game tables through GameConfig.Init and checks that ids one table uses can be found in
 * another: the player's six skill columns, each level's boss and the skills it rewards, and the
 * shop's skill offers.
 */
using System.Collections.Generic;
using Xunit;

public class DataTests
{
    [Fact]
    public void InitLoadsTheSevenTablesAndTheirReferencesMeet()
    {
        GameConfig config = SingleBase<GameConfig>.Instance;
        config.Init();
        Assert.NotEmpty(config.getChallengeLines());
        Assert.True(config.getShopLines().Count >= 2);
        Dictionary<string, string> player = config.getPlayerById("10001");
        foreach (string column in new[] { "Attack1", "Attack2", "Attack3", "Roll", "Dash", "Bullet" })
        {
            // Each skill id must come back as the row with that same Id, which fails if the lookup
            // finds no row or a different one.
            Assert.Equal(player[column], config.getSkillById(player[column])["Id"]);
        }
        foreach (Dictionary<string, string> level in config.getLevelLines())
        {
            Dictionary<string, string> boss = config.getEnemyById(level["BossId"]);
            Assert.Equal(level["BossId"], boss["Id"]);
            // A reward string holds '-' separated entries of three ':' separated parts, with the
            // type first; "A:b:c-D:e:f" gives two entries.
            foreach (string reward in boss["ReWard"].Split('-'))
            {
                string[] part = reward.Split(':');
                Assert.Equal(3, part.Length);
                if (part[0] == "Skill") Assert.Equal(part[1], config.getSkillById(part[1])["Id"]);
            }
        }
        foreach (Dictionary<string, string> shop in config.getShopLines())
        {
            if (shop["Type"] == "Skill") Assert.Equal(shop["Arg1"], config.getSkillById(shop["Arg1"])["Id"]);
        }
        Assert.Equal("NiuTouRen", config.getEnemyById("10010")["Model"]);
        Assert.NotNull(config.getNpcById("20008"));
    }
}
