/*
 * Keeps the list of live enemies. InitEnemy looks up a config row by id, creates the model named
 * in its "Model" entry, initialises the model with that row and registers it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : BaseManager
{
    private List<EnemyBase> enemyList;
    public EnemyManager(GameFacade facade) : base(facade) {
    }

    public override void OnInit()
    {
        base.OnInit();
        enemyList = new List<EnemyBase>();
    }
    public void InitEnemy(string id) {
        Dictionary<string, string> dicConfigData = SingleBase<GameConfig>.Instance.getEnemyById(id);
        EnemyBase monster = SimpleFactory.CreateModel<EnemyBase>(dicConfigData["Model"]);
        monster.InitData(dicConfigData);
        AddEnemy(monster);
    }

    public void AddEnemy(EnemyBase enemy) {
        enemyList.Add(enemy);
    }

    public void RemoveEnemy(EnemyBase enemy) {
        enemyList.Remove(enemy);
    }

    public override void OnDestroy()
    {
        // Walking backwards keeps the indices valid if OnDelete removes the enemy from the list
        // through RemoveEnemy.
        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            enemyList[i].OnDelete();
        }

        enemyList.Clear();
    }

}
