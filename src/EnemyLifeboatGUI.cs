/*
 * Extends the enemy health-bar GUI with a radial Image whose fill shows rescue progress, on the 0
 * to 1 scale of Image.fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Managers;

public class EnemyLifeboatGUI : MELVANIA.Enemy.EnemyGUI
{
    public Image radialFill;

    public override void Init()
    {
        base.Init();
    }

    public void UpdateRescueGUI(float _currentRescueAmount)
    {
        radialFill.fillAmount = _currentRescueAmount;
    }

    void OnGUI()
    {

    }
}
