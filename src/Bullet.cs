/*
 * Data only: a Bullet component holding a prefab, ammo, freeze time and a BulletDesc, the
 * serializable record of one bullet's stats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour {
    public GameObject bullet;
    public int ammo;
    public float freezTime;
    public BulletDesc bulletDesc;

}

[System.Serializable]
public struct BulletDesc{
    public int damage;
    public float released;
    public string nameItem;
    public string descItem;
    public int price;
    public int location;
    public int id;
}
