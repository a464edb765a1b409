using UnityEngine;

/// <summary>
/// Grants its own prize for a rewarded video, added to the garage's money.
/// </summary>
public class Converter : MonoBehaviour {
    public int rewardMoney = 50;

    public void Reward() {
        GarageControllerNew.AddMoney(rewardMoney);
    }
}
