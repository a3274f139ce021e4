/*
 * Animates the money counter. The shown number is interpolated from Inst.coin to
 * HealthSystem.Money as Inst.time rises from 0 to 1 over one second, so with coin 0, Money 100 and
 * time 0.5 it shows 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogicMoneyBar : MonoBehaviour {
    public static LogicMoneyBar Inst;
    Text text;
    public int coin;
    public float time;
    public void reset()
    {
        if (!Inst)
        {
            Inst = this;
        }
        Inst.coin = 0;
        Inst.time = 0;
    }
    private void Start()
    {
        text = GetComponent<Text>();
        time = 0;
        if(!Inst)
        {
            Inst = this;
        }
     

    }
    public void FixedUpdate()
    {

        text.text = ((int)Mathf.Lerp(Inst.coin,HealthSystem.Money, Inst.time)).ToString();
    }
    // Update is called once per frame
    void Update()
    {
        Inst.time += Time.deltaTime ;
        if(Inst.time >= 1)
        {
            Inst.time = 1;
        }
    }
}
