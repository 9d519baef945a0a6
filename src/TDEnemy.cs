/*
 * Moves an enemy toward its current waypoint each frame and reports arrival to TowerDefense, which
 * hands it the next waypoint or takes damage from it. The enemy type fixes the damage it deals,
 * and the enemy does nothing while no target is set.
 */
using UnityEngine;

public class TDEnemy : MonoBehaviour
{
    public enum Type
    {
        Easy,
        Hard,
        Boss
    }

    [SerializeField]
    private TowerDefense towerDefense;
    [SerializeField]
    private GameObject currentMoveTarget;

    [SerializeField]
    private Type myType;

    /// <summary>
    /// Distance moved per Update call; it is not scaled by frame time.
    /// </summary>
    private float moveSpeed = 0.02f;

    public TDEnemy(Type type)
    {
        myType = type;
        switch (type)
        {
            case Type.Easy:
                moveSpeed = 4;
                break;

            case Type.Hard:
                moveSpeed = 3;
                break;

            case Type.Boss:
                moveSpeed = 2;
                break;
        }
    }

    void Start()
    {
        
    }

    public void SetNewMoveTarget(GameObject newMoveTarget)
    {
        currentMoveTarget = newMoveTarget;
    }

    void Update()
    {
        if (currentMoveTarget != null)
        {
            Vector3 displacement = currentMoveTarget.transform.position - transform.position;
            // Comparing squared lengths avoids a square root: with moveSpeed 0.02, any target
            // within 0.02 units (0.0004 squared) counts as reached.
            float sqrDisp = displacement.sqrMagnitude;
            if (sqrDisp <= (moveSpeed * moveSpeed))
            {
                transform.position = transform.position + displacement;

                // Within one step it lands on the target and reports its arrival. TowerDefense then
                // picks the next waypoint or applies damage.
                towerDefense.OnReachedMoveTarget(this, currentMoveTarget);
            }
            else
            {
                // Farther away it moves one step of moveSpeed toward the target.
                displacement.Normalize();
                displacement.Scale(new Vector3(moveSpeed, moveSpeed, moveSpeed));
                transform.position = transform.position + displacement;
            }
        }
    }

    /// <summary>
    /// Damage subtracted from TowerDefense health when this enemy reaches the last waypoint; an
    /// unlisted Type value deals 10.
    /// </summary>
    public int GetDamageToDeal()
    {
        switch (myType)
        {
            case Type.Easy:
                return 1;
            case Type.Hard:
                return 3;
            case Type.Boss:
                return 5;

            default:
                return 10;
        }
    }
}
