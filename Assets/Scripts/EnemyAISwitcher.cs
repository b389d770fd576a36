/*
 * Enables either the enemy's patrol component or its mobile attack component on every frame, based
 * on the OnlyOneTimeSwitchAI flag and the static firstFire flag. When BothAIAlternateSwitch is
 * set, AlternateAIswitch flips that flag at random intervals.
 */
using UnityEngine;

public class EnemyAISwitcher : MonoBehaviour {

        public bool OnlyOneTimeSwitchAI = false;
        public bool BothAIAlternateSwitch = false;
        public float AIswitchMinTime;
        public float AIswitchMaxTime;

	// Use this for initialization
	void Start () {

            if (BothAIAlternateSwitch)
            {
                    AlternateAIswitch();
            }
	}

        void Update()
        {
            // Attack is chosen only when the attack component exists, the flag is set and the
            // first shot has been fired. If the flag is set but no shot has been fired yet,
            // neither branch runs and both components keep their current state.
            if (transform.gameObject.GetComponent<MobileAttackEnemyAI>() && OnlyOneTimeSwitchAI       && FPSInputController.firstFire)
            {
                    if (transform.gameObject.GetComponent<EnemypetrolAI>()) {
                        transform.gameObject.GetComponent<EnemypetrolAI>().enabled = false;
                    }
                    if (transform.gameObject.GetComponent<MobileAttackEnemyAI>())
                    {
                        transform.gameObject.GetComponent<MobileAttackEnemyAI>().enabled = true;
                    }
            }
            else  if (!OnlyOneTimeSwitchAI)
            {
                if (transform.gameObject.GetComponent<EnemypetrolAI>())
                {
                    transform.gameObject.GetComponent<EnemypetrolAI>().enabled = true;
                }
                if (transform.gameObject.GetComponent<MobileAttackEnemyAI>())
                {
                    transform.gameObject.GetComponent<MobileAttackEnemyAI>().enabled = false;
                }
            }
        }

         void AlternateAIswitch()
        {
             // It reschedules itself before toggling, so the loop keeps running. With min 2 and
             // max 5, the flag flips every 2 to 5 seconds.
             Invoke("AlternateAIswitch", Random.Range(AIswitchMinTime, AIswitchMaxTime));
            OnlyOneTimeSwitchAI = !OnlyOneTimeSwitchAI;
        }//end AlternateAIswitch
}
