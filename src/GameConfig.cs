/*
 * Loads seven tab-separated tables from Resources/Data into GameConfigData objects and exposes
 * lookups by Id and full row lists. Init must run before any getter, because the table fields stay
 * null until then and nothing in SingleBase calls Init. Lookups return a row's column-to-text
 * dictionary, or null when no row matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfig : SingleBase<GameConfig>
{
    private TextAsset textAsset;
    private GameConfigData levelConfigData;
    private GameConfigData npcConfigData;
    private GameConfigData enemyConfigData;
    private GameConfigData playerConfigData;
    private GameConfigData skillConfigData;
    private GameConfigData shopConfigData;
    private GameConfigData challengeConfigData;

    public override void Init()
    {
        // Resources.Load returns null for a missing asset, so a missing table stops Init at .text
        // with a NullReferenceException and leaves the later tables unloaded. The second argument
        // is used only as a label in parse error logs.
        textAsset = Resources.Load<TextAsset>("Data/" + "level");
        levelConfigData = new GameConfigData(textAsset.text, "level.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "npc");
        npcConfigData = new GameConfigData(textAsset.text, "npc.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "enemy");
        enemyConfigData = new GameConfigData(textAsset.text, "enemy.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "player");
        playerConfigData = new GameConfigData(textAsset.text, "player.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "skill");
        skillConfigData = new GameConfigData(textAsset.text, "skill.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "shop");
        shopConfigData = new GameConfigData(textAsset.text, "shop.txt");

        textAsset = Resources.Load<TextAsset>("Data/" + "challenge");
        challengeConfigData = new GameConfigData(textAsset.text, "challengeConfigData.txt");
    }

    public List<Dictionary<string, string>> getLevelLines()
    {
        // Returns the table's own list, so any change the caller makes alters the loaded config.
        return levelConfigData.getLines();
    }

    public Dictionary<string, string> getLevelById(string id)
    {
        // A one-entry filter of Id to id. findOne returns the first row whose Id equals it. In a
        // table with no Id column it returns the first row, since absent keys count as matches.
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return levelConfigData.findOne(dict);
    }

    public List<Dictionary<string, string>> getShopLines()
    {
        return shopConfigData.getLines();
    }

    public Dictionary<string, string> getShopById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return shopConfigData.findOne(dict);
    }

    public Dictionary<string, string> getNpcById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return npcConfigData.findOne(dict);
    }

    public List<Dictionary<string, string>> getEnemyLines()
    {
        return enemyConfigData.getLines();
    }

    public Dictionary<string, string> getEnemyById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return enemyConfigData.findOne(dict);
    }

    public Dictionary<string, string> getPlayerById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return playerConfigData.findOne(dict);
    }

    public Dictionary<string, string> getSkillById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return skillConfigData.findOne(dict);
    }

    public Dictionary<string, string> getChallengeById(string id)
    {
        var dict = new Dictionary<string, string>();
        dict.Add("Id", id);
        return challengeConfigData.findOne(dict);
    }

    public List<Dictionary<string, string>> getChallengeLines()
    {
        return challengeConfigData.getLines();
    }
}
