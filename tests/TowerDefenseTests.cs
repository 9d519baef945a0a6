/*
 * Checks that enemies walk the path and hurt the base by type when they arrive, and that the tower
 * defense is removed once health reaches zero.
 */
using UnityEngine;
using Xunit;

public class TowerDefenseTests
{
    [Fact]
    public void EnemiesWalkThePathDamageTheBaseByTypeAndEndTheTowerDefenseAtZero()
    {
        Scene scene = Scene.TowerDefense();
        TDEnemy hard = scene.AddEnemy(TDEnemy.Type.Hard);
        scene.Wait(Scene.frameTime);
        Assert.Equal(new Vector3(3.0f, 0.0f, 0.0f), hard.transform.position);
        // 39 after 13 frames, on the waypoint at 40 after 14, then on toward the next.
        scene.Wait(0.28f);
        Assert.Equal(new Vector3(40.0f, 3.0f, 0.0f), hard.transform.position);

        scene.AddEnemy(TDEnemy.Type.Easy);
        scene.AddEnemy(TDEnemy.Type.Boss);
        scene.Wait(2.0f);
        Assert.False(hard.gameObject);
        Assert.Empty(Object.FindObjectsOfType<TDEnemy>());
        // Hard takes 3, Easy 1 and Boss 5, so health drops from 100 to 91. The 19 bosses after
        // that deal 95, and health stops at 0.
        Assert.Equal(100 - 3 - 1 - 5, Engine.Get<int>(scene.towerDefense, "currentHealth"));

        for (int i = 0; i < 19; i++)
        {
            scene.AddEnemy(TDEnemy.Type.Boss);
        }
        scene.Wait(2.0f);
        Assert.Equal(0, Engine.Get<int>(scene.towerDefense, "currentHealth"));
        Assert.False(scene.towerDefense);
        Assert.Empty(Object.FindObjectsOfType<TDEnemy>());
    }
}
