/*
 * Player progress kept between sessions, serializable for JsonUtility; the constructor starts
 * every field at zero or false.
 */
using UnityEngine;

[System.Serializable]
public class SavedPlayerData {
    public float highestHeight;
    public int coins;
    public float adCooldownTime;

    public bool isHatching;
    public float hatchTimer;

    public SavedPlayerData() {
        highestHeight = 0;
        coins = 0;
        adCooldownTime = 0;

        isHatching = false;
        hatchTimer = 0f;
    }
}
