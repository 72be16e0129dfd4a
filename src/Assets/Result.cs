/*
 * Builds an end-of-game score from the statistics held on DontDestroyPlayerSelected, then reveals
 * the result screen step by step. Start copies the statistics once and adds up points for
 * difficulty, the secret-stage value, stages completed, deaths and play time. Update then steps
 * through the phases stored in actionStatus. It reveals the stage icons, tells the time, death,
 * cheat and difficulty displays to show themselves, lights one grade sprite, and waits for Escape
 * to return to Start. The grade thresholds depend on resultType, which is fixed by the difficulty
 * branch in Start.
 */
using UnityEngine;

public class Result : MonoBehaviour {
    DontDestroyPlayerSelected getResultData;
    public GameObject displayTime;
    public GameObject displayDeath;
    public GameObject displayCheats;
    public GameObject displayDifficulty;

    /// <summary>
    /// The current phase of the reveal in Update; left at its default 0 it starts with the stage
    /// icons, and each phase moves only forward.
    /// </summary>
    public int actionStatus;
    public GameObject unKnownStage;
    /// <summary>
    /// Indexed up to 7 by countUnknowStage, so it needs at least eight entries, each with a
    /// SpriteRenderer and an AudioSource.
    /// </summary>
    public GameObject[] displayCompleteStage;
    /// <summary>
    /// Seconds since the last reveal step; it is reset to 0 after each step, so every wait is timed
    /// from the previous step.
    /// </summary>
    float countNextDisplayDelay;
    public float countNextDisplayTime;
    public int countDisplayStage;
    /// <summary>
    /// Counts the filled icon slots, known and unknown alike; reaching 8 ends phase 0.
    /// </summary>
    public int countUnknowStage;

    public int difficultyStatus;
    public int isSecretComplete;
    public int completeStage;
    public int deathCount;
    public int hour,min,second;

    /// <summary>
    /// Set only in the difficulty branch, so a difficultyStatus outside 0 to 3 leaves it at 0, the
    /// table with the lowest thresholds.
    /// </summary>
    int resultType;
    public int resultScore;
    /// <summary>
    /// Types 0 and 1 use indices 0 to 6 and types 2 and 3 use 0 to 7, so the harder tables need
    /// eight entries.
    /// </summary>
    public SpriteRenderer[] gradeDisplay;

    GameObject deletePage;

    // Use this for initialization
    void Start () {
        getResultData = FindObjectOfType<DontDestroyPlayerSelected> ().GetComponent<DontDestroyPlayerSelected> ();
        // Starting at -3 adds three seconds before the first stage icon appears, on top of
        // countNextDisplayTime.
        countNextDisplayDelay = -3f;

        difficultyStatus = getResultData.difficultyStatus;
        isSecretComplete = getResultData.isSecretComplete;
        completeStage = getResultData.completeStage;
        deathCount = getResultData.deathCount;
        hour = getResultData.hour;
        min = getResultData.min;
        second = getResultData.second;

        // Worked example: difficulty 1 gives 5, isSecretComplete 0 gives 5, completeStage 8 gives
        // 70, 15 deaths give 20 and under an hour gives 10. That makes 110, which with resultType
        // 1 reaches grade index 6.
        resultScore = 0; // เริ่มใหม่ให้เป็น 0 คะแนน

        //เพิ่มคะแนน Score ตริ๊ลเล่น
        if (difficultyStatus == 0) {
            resultScore += 0;
            resultType = 0;
        }else if (difficultyStatus == 1) {
            resultScore += 5;
            resultType = 1;
        }else if (difficultyStatus == 2) {
            resultScore += 15;
            resultType = 2;
        }else if (difficultyStatus == 3) {
            resultScore += 30;
            resultType = 3;
        }

        //เพิ่มคะแนน Score สเต็ปลับ
        if(isSecretComplete == 0){
            // Only 0, 1 and 2 change the score here; any other value leaves it unchanged.
            resultScore += 5;
        }else if (isSecretComplete == 1) {
            resultScore -= 5;
        }else if (isSecretComplete == 2) {
            resultScore -= 10;
        }

        //เพิ่มคะแนน Score สเต็ปที่เล่น
        if(completeStage == 0){
            // Completing 0 stages costs 100, and each further stage up to 5 takes off 10 less; 6,
            // 7 and 8 add 5, 30 and 70, and values outside 0 to 8 add nothing.
            resultScore -= 100;
        }else if(completeStage == 1){
            resultScore -= 90;
        }else if(completeStage == 2){
            resultScore -= 80;
        }else if(completeStage == 3){
            resultScore -= 70;
        }else if(completeStage == 4){
            resultScore -= 60;
        }else if(completeStage == 5){
            resultScore -= 50;
        }else if(completeStage == 6){
            resultScore += 5;
        }else if(completeStage == 7){
            resultScore += 30;
        }else if(completeStage == 8){
            resultScore += 70;
        }

        //เพิ่มคะแนน Score การตาย
        if(deathCount <= 10){
            // The bands follow one another without gaps, so every deathCount falls in exactly one
            // band; a negative count counts as 10 or fewer.
            resultScore += 35;
        }else if ((deathCount > 10) && (deathCount <= 20)) {
            resultScore += 20;
        }else if ((deathCount > 20) && (deathCount <= 30)) {
            resultScore += 5;
        }else if ((deathCount > 30) && (deathCount <= 40)) {
            resultScore += 0;
        }else if (deathCount > 40) {
            resultScore -= 5;
        }

        //เพิ่มคะแนน Score เวลาที่เล่น
        if (difficultyStatus <= 1) {
            // A difficultyStatus of 1 or below, negative values included, uses this smaller time
            // table. Minutes matter only when hour is 1 or 2, and a negative hour counts as under
            // an hour.
            if (hour < 1) {
                resultScore += 10;
            }else if (hour == 1) {
                if (min < 30) {
                    resultScore += 5;
                }else if (min >= 30) {
                    resultScore += 0;
                }
            }else if(hour == 2){
                if(min < 30){
                    resultScore -= 5;
                }else if (min >= 30) {
                    resultScore -= 10;
                }
            }else if(hour >= 3){
                resultScore -= 15;
            }
        }else if(difficultyStatus >= 2){
            // Under an hour adds 30 here instead of 10, and three hours or more costs 25 instead
            // of 15.
            if (hour < 1) {
                resultScore += 30;
            }else if(hour == 1){
                if(min < 30){
                    resultScore += 20;
                }else if(min >= 30){
                    resultScore += 5;
                }
            }else if (hour == 2) {
                if (min < 30) {
                    resultScore += 0;
                }else if (min >= 30) {
                    resultScore -= 10;
                }
            }else if (hour >= 3) {
                resultScore -= 25;
            }
        }

        // Destroyed only when the player leaves with Escape in phase 7.
        deletePage = GameObject.Find ("DeletePage");
    }

    void Update(){
        countNextDisplayDelay += Time.deltaTime;

        //Display Stage complete
        if(actionStatus == 0){
            // Phase 0 reveals one completed-stage icon every countNextDisplayTime seconds, turning
            // on its sprite and sound. countUnknowStage moves with it, so the unknown icons start
            // at the first uncompleted slot.
            if ((countNextDisplayDelay > countNextDisplayTime) && (countDisplayStage < completeStage)) {
                displayCompleteStage [countDisplayStage].GetComponent<SpriteRenderer> ().enabled = true;
                displayCompleteStage [countDisplayStage].GetComponent<AudioSource> ().enabled = true;
                countNextDisplayDelay = 0;
                countDisplayStage += 1;
                countUnknowStage += 1;
            } else if (countDisplayStage >= completeStage) {
                // Each remaining slot gets an unKnownStage copy at half the interval. For example,
                // with completeStage 3 and countNextDisplayTime 1, icons 0 to 2 appear one second
                // apart and slots 3 to 7 fill every half second.
                if ((countNextDisplayDelay > (countNextDisplayTime / 2)) && (countUnknowStage < 8)){
                    Instantiate(unKnownStage,displayCompleteStage[countUnknowStage].transform.position,displayCompleteStage[countUnknowStage].transform.rotation);
                    countNextDisplayDelay = 0;
                    countUnknowStage += 1;
                }else if(countUnknowStage >= 8){
                    countNextDisplayDelay = 0;
                    actionStatus = 1;
                }
            }
        }else if(actionStatus == 1){
            // Phases 1 to 4 each wait 2.2 seconds, call LetDisplay on one display object, then
            // reset the timer and advance.
            if (countNextDisplayDelay > 2.2f) {
                displayTime.GetComponent<ResultDisplayTime> ().LetDisplay ();
                countNextDisplayDelay = 0;
                actionStatus = 2;
            }
        }else if (actionStatus == 2) {
            if (countNextDisplayDelay > 2.2f) {
                displayDeath.GetComponent<ResultDisplayDeath> ().LetDisplay ();
                countNextDisplayDelay = 0;
                actionStatus = 3;
            }
        }else if (actionStatus == 3) {
            if (countNextDisplayDelay > 2.2f) {
                displayCheats.GetComponent<ResultDisplayCheat> ().LetDisplay ();
                countNextDisplayDelay = 0;
                actionStatus = 4;
            }
        }else if (actionStatus == 4) {
            if (countNextDisplayDelay > 2.2f) {
                displayDifficulty.GetComponent<ResultDisplayDifficulty> ().LetDisplay ();
                countNextDisplayDelay = 0;
                actionStatus = 5;
            }
        }else if (actionStatus == 5) {
            if (countNextDisplayDelay > 2.2f) {
                // Each band includes its lower bound and excludes its upper bound, so with
                // resultType 0 a score of 45 shows index 5 and 44 shows index 4.
                if(resultType == 0){
                    if (resultScore >= 50) {
                        gradeDisplay [6].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if ((resultScore < 50) && (resultScore >= 45)) {
                        gradeDisplay [5].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if ((resultScore < 45) && (resultScore >= 35)) {
                        gradeDisplay [4].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if ((resultScore < 35) && (resultScore >= 25)) {
                        gradeDisplay [3].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if ((resultScore < 25) && (resultScore >= 15)) {
                        gradeDisplay [2].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if ((resultScore < 15) && (resultScore >= 10)) {
                        gradeDisplay [1].GetComponent<SpriteRenderer> ().enabled = true;
                    } else if (resultScore < 10) {
                        gradeDisplay [0].GetComponent<SpriteRenderer> ().enabled = true;
                    }
                }else if(resultType == 1){
                    if (resultScore >= 76){
                        gradeDisplay [6].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 76) && (resultScore >= 66)) {
                        gradeDisplay [5].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 66) && (resultScore >= 56)) {
                        gradeDisplay [4].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 56) && (resultScore >= 46)) {
                        gradeDisplay [3].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 46) && (resultScore >= 36)) {
                        gradeDisplay [2].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 36) && (resultScore >= 30)) {
                        gradeDisplay [1].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if (resultScore < 30) {
                        gradeDisplay [0].GetComponent<SpriteRenderer> ().enabled = true;
                    }
                }else if (resultType == 2) {                    
                    // Only the two hardest tables reach index 7: resultType 2 needs 110 or more,
                    // and resultType 3 needs 115.
                    if (resultScore >= 110){
                        gradeDisplay [7].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 110) && (resultScore >= 105)) {
                        gradeDisplay [6].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 105) && (resultScore >= 90)) {
                        gradeDisplay [5].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 90) && (resultScore >= 80)) {
                        gradeDisplay [4].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 80) && (resultScore >= 70)) {
                        gradeDisplay [3].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 70) && (resultScore >= 60)) {
                        gradeDisplay [2].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 60) && (resultScore >= 45)) {
                        gradeDisplay [1].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if (resultScore < 45) {
                        gradeDisplay [0].GetComponent<SpriteRenderer> ().enabled = true;
                    }
                }else if (resultType == 3) {
                    if (resultScore >= 115){
                        gradeDisplay [7].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 115) && (resultScore >= 105)) {
                        gradeDisplay [6].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 105) && (resultScore >= 95)) {
                        gradeDisplay [5].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 95) && (resultScore >= 85)) {
                        gradeDisplay [4].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 85) && (resultScore >= 75)) {
                        gradeDisplay [3].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 75) && (resultScore >= 65)) {
                        gradeDisplay [2].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if ((resultScore < 65) && (resultScore >= 45)) {
                        gradeDisplay [1].GetComponent<SpriteRenderer> ().enabled = true;
                    }else if (resultScore < 45) {
                        gradeDisplay [0].GetComponent<SpriteRenderer> ().enabled = true;
                    }
                }
                countNextDisplayDelay = 0;
                actionStatus = 6;
            }
        }else if (actionStatus == 6) {
            // Holds the finished screen for five seconds before Escape is accepted.
            if(countNextDisplayDelay > 5f){
                countNextDisplayDelay = 0;
                actionStatus = 7;
            }
        }else if(actionStatus == 7){
            // Escape is read only in phase 7, so pressing it during the reveal does nothing. The
            // selection object and DeletePage are destroyed before Start loads.
            if(Input.GetKeyDown(KeyCode.Escape)){
                if(FindObjectsOfType<DontDestroyPlayerSelected>().Length >= 1){
                    Destroy (FindObjectOfType<DontDestroyPlayerSelected> ().gameObject);
                }
                Destroy (deletePage);
                Application.LoadLevel ("Start");
            }
        }
    }
}
