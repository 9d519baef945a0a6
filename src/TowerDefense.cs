/*
 * Holds the waypoint path and health for the tower defense: enemies report each waypoint reached
 * and are sent to the next one, and at the last one they deal damage and are removed, until health
 * reaches zero and this object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerDefense : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> moveTargets;
    private List<TDEnemy> enemies;

    [SerializeField]
    private int currentHealth = 100;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnReachedMoveTarget(TDEnemy enemy, GameObject moveTarget)
    {
        // Needs at least one waypoint; the last entry is the goal.
        if (moveTarget == moveTargets[moveTargets.Count - 1])
        {
            TakeDamage(enemy.GetDamageToDeal());
            
            Destroy(enemy.gameObject);
        }
        else
        {
            // A target not in the list leaves the enemy's target unchanged.
            for (int i = 0; i < moveTargets.Count - 1; i++)
            {
                if (moveTargets[i] == moveTarget)
                {
                    enemy.SetNewMoveTarget(moveTargets[i + 1]);
                }
            }
        }
    }

    void TakeDamage(int damageTaken)
    {
        currentHealth -= damageTaken;
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            DieAndLose();
        }
    }

    void DieAndLose()
    {
        // The tower defense is removed with its enemies.
        Debug.Log("Lose");
        Destroy(gameObject);
    }
}
