/*
 * Rolls for a random pickup and spawns it at a given Transform's position. A first roll in 0 to 99
 * picks the category: below 20 gives a health box, 20 to 39 gives a weapon box, and 40 or more
 * gives nothing, so each category has a 20% chance. A second roll picks which prefab of that
 * category is cloned.
 */
using System;
using UnityEngine;

public class BonusDropScript : MonoBehaviour
{
    public Transform healthBox_1;
    public Transform healthBox_2;
    public Transform healthBox_3;
    public Transform weaponBox_1;
    public Transform weaponBox_2;
    public Transform weaponBox_3;
    public Transform weaponBox_4;
    public Transform weaponBox_5;

    public BonusDropScript()
    {
    }

    public void spawnBonus(Transform _transform)
    {
        // Integer Range excludes 100, so the roll is 0 to 99. For example, a roll of 27 enters the
        // weapon branch, and a second roll of 3 spawns weaponBox_4; each weapon box has a 4%
        // chance overall and each health box about 6.7%.
        int godOfRandomBoxDrop = UnityEngine.Random.Range(0, 100);
        if (godOfRandomBoxDrop < 20)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
            int godOfRandomBox = UnityEngine.Random.Range(0, 3);
            // Any exception while cloning or placing a health box is swallowed and the call ends
            // with no box; the weapon branch has no try block and lets exceptions propagate.
            try
            {
                if (godOfRandomBox == 0)
                {
                    Transform bonus = Instantiate(healthBox_1);
                    bonus.position = _transform.position;
                }
                if (godOfRandomBox == 1)
                {
                    Transform bonus = Instantiate(healthBox_2);
                    bonus.position = _transform.position;
                }

                if (godOfRandomBox == 2)
                {
                    Transform bonus = Instantiate(healthBox_3);
                    bonus.position = _transform.position;
                }
            }
            catch
            {
            }
        } else 
        if ((godOfRandomBoxDrop >= 20) && (godOfRandomBoxDrop < 40))
        {
            // Yields 0 to 4.
            int godOfRandomBox = UnityEngine.Random.Range(0, 5);
            if (godOfRandomBox == 0)
            {
                Transform bonus = Instantiate(weaponBox_1);
                bonus.position = _transform.position;
            }

            if (godOfRandomBox == 1)
            {
                Transform bonus = Instantiate(weaponBox_2);
                bonus.position = _transform.position;
            }

            if (godOfRandomBox == 2)
            {
                Transform bonus = Instantiate(weaponBox_3);
                bonus.position = _transform.position;
            }

            if (godOfRandomBox == 3)
            {
                Transform bonus = Instantiate(weaponBox_4);
                bonus.position = _transform.position;
            }

            if (godOfRandomBox == 4)
            {
                Transform bonus = Instantiate(weaponBox_5);
                bonus.position = _transform.position;
            }
        }
    }
}
