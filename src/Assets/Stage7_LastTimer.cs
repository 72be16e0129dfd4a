/*
 * Counts down a minutes:seconds timer on two Text objects while isON, lengthened by difficulty,
 * and destroys itself once it passes 0:00.
 */
using UnityEngine;

public class Stage7_LastTimer : MonoBehaviour {

	public bool isON;
	public GameObject min;
	public GameObject sec;
	public int secCount;
	public int minCount;
	private float countSecDelay;

	void Start () {
		countSecDelay = 0;

		if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
			if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 2){
				// Difficulty 2 adds 2 minutes and 3 adds 4; with other values or no selector the
				// inspector time is kept.
				minCount = minCount + 2;
			}
			else if(FindObjectOfType<DontDestroyPlayerSelected>().difficultyStatus == 3){
				minCount = minCount + 4;
			}
		}
	}
	

	void Update () {
		if(isON){
			countSecDelay += Time.deltaTime;
			if(countSecDelay > 1){
				countSecDelay = 0;
				if(secCount >= 0){
					secCount --;
				}
			}
			if(secCount < 0){
				if(minCount > 0){
					// Borrowing a minute: 1:00 ticks to 1:-1 and becomes 0:59 in the same frame.
					secCount = 59;
					minCount --;
				}
				else if(minCount <= 0){
					Destroy(gameObject);
				}
			}
		}
		if(secCount > 9){
			sec.GetComponent<UnityEngine.UI.Text>().text = "" + secCount;
		}
		else{
			// Values below 10 get a leading zero, so 7 shows as 07.
			sec.GetComponent<UnityEngine.UI.Text>().text = "0" + secCount;
		}

		if(minCount > 9){
			min.GetComponent<UnityEngine.UI.Text>().text = "" + minCount;
		}
		else{
			min.GetComponent<UnityEngine.UI.Text>().text = "0" + minCount;
		}
	}
}
