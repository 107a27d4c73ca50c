/// <summary>
/// The game's events. Each is a plain EventHandler field, so a raiser can check it for null and call
/// it directly; the sender carries the value (a boxed int, float, bool or a name).
/// </summary>
public static class AceEvents
{
    public static System.EventHandler AddCoins;
    public static System.EventHandler AddScore;
    public static System.EventHandler OnGameEnd;
    public static System.EventHandler OnEnemyDestroyed;
    public static System.EventHandler OnPlayerHealthPickup;
    public static System.EventHandler OnMissionComplete;
    public static System.EventHandler MissionInfoEnable;
    public static System.EventHandler MissionInfoDisable;
    public static System.EventHandler MisionInfoTimeSet;
    public static System.EventHandler isEnemyOnSight;
    public static System.EventHandler BulletsLoad;
    public static System.EventHandler MissileLoad;
    public static System.EventHandler OnBulletHitCount;
    public static System.EventHandler UpdateHeightUi;
    public static System.EventHandler AceTweenCall;
    public static System.EventHandler CheckIfVideoAvailable;
    public static System.EventHandler stoploopsounds;
    public static System.EventHandler playloopsounds;
}
