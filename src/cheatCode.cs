using UnityEngine;

/// <summary>
/// Watches button presses for the sequence 0, 1, 2; when it completes, the script either adds money
/// or boosts the player's health and weapon, then shows a fading message.
/// </summary>
public class cheatCode : MonoBehaviour {

	public fadeText text;
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// This is the next expected input and is shared by both methods, so presses to either one
	/// advance the same sequence.
	/// </summary>
	int number = 0;

	public void cheatEnter(int num){
		if (num==number)
			number++;
		else {
			number = 0;
			// A wrong press that is itself 0 restarts at step one, so 0, 0, 1, 2 still triggers.
			if (num==number)
				number = 1;
		}

			if (number == 3){
			statsSystem.Inst.addMoney (50000);
				number = 0;
				text.GetComponent<UnityEngine.UI.Text>().text = "Добавлены деньги";
				text.gameObject.SetActive (true);


		}
	}

	public void cheatEnterLevel(int num){
		if (num==number)
			number++;
		else {
			number = 0;
			if (num==number)
				number = 1;
		}

		if (number == 3){
			HealthSystem.Instance.hp = 100000;
			HealthSystem.Instance.maxHPArmor = 100000;
			Shoot.Instance.bullet.bulletDesc.damage = 100000;
			Shoot.Instance.bullet.bulletDesc.released = 0.01f;
            number = 0;
			text.GetComponent<UnityEngine.UI.Text>().text = "режим убийцы активирован";
			text.gameObject.SetActive (true);
        
       
			}
	}
}
