using UnityEngine;

/// <summary>
/// Holds the present mission, the player's health and the destroyed counts that the HUD shows.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Static;
    // Runs from 0 to 1.
    public static float PlayerRemainingHealth;

    public Missions PresentMission;

    public int DestroyedEnemiesCount;
    public int DestroyedTankerCount;
    public int DestroyedTurretCount;
    public int DestroyedTowerCount;
    public int DestroyedShipCount;
    public int DestroyedBossCount;
    public int DetectAreaCount;

    void Awake()
    {
        Static = this;
    }
}
