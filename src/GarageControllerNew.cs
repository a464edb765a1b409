using UnityEngine;

/// <summary>
/// The garage grants the rewarded video's prize. The player's money is kept in PlayerPrefs, so it
/// stays after a restart.
/// </summary>
public class GarageControllerNew : MonoBehaviour {
    public const string MoneyKey = "Money";

    public int rewardMoney = 100;

    public void Reward() {
        AddMoney(rewardMoney);
    }

    public static void AddMoney(int amount) {
        PlayerPrefs.SetInt(MoneyKey, PlayerPrefs.GetInt(MoneyKey, 0) + amount);
    }
}
