using UnityEngine;

/// <summary>
/// Armor box script.
/// </summary>
public class armorBoxScript : MonoBehaviour {

    public int plusArmor = 5;
    /// <summary>
    /// Plaies the sound.
    /// </summary>
    public void playSound()
    {
        // Plays only when an AudioSource is attached; otherwise this does nothing.
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
