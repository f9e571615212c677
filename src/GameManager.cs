/*
 * Per-scene battle controller reached through the static instance: it builds and starts the state
 * machine, ticks it every frame, and switches between Run and Pause while turning the Spwan object
 * on and off. A round runs for a set time in Run, then Pause waits until Detect finds no enemy;
 * after that a normal game settles through the win panel, and endless mode adds a wave and runs
 * again. The level and the endless flag come from PlayerPrefs written by the menu panels.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager instance;
    public GameObject[] enemy;
    public GameObject Spwan;

    public MainPanel mainui;
    public GameObject winUI;
    public GameObject deathUI;

    public int level;
    public int Endless;
    private Transform uitransform;
    private Transform Uitransform
    {
        get
        {
            if (uitransform == null)
                uitransform = GameObject.Find("UI Root").transform;
            return uitransform;
        }
    }


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        UIManager.Instance.PushPanel(UIPanelType.MainPanel);
    }

    void Start()
    {
        // The death panel sets timeScale to 0 and can reload this scene, so the scene starts by
        // restoring it to 1.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        gamestart();
        level = PlayerPrefs.GetInt("level");
        Endless = PlayerPrefs.GetInt("Endless");
        if (Endless == 1)
        {
            level = 3;
        }
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_UpdateWave, level);

    }
    private void gamestart()
    {
        // IniState fills the singleton's dictionary with Dictionary.Add, which throws on a
        // repeated key, so running it again on the same machine needs StateMechine.Resume to clear
        // it first; the Run request takes effect at the next StateMechine.Update.
        StateMechine.GetSingle().IniState();
        StateMechine.GetSingle().ChangeState(StateType.Run);
    }

    void Update()
    {
        StateMechine.GetSingle().Update();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void stateUpdate(bool temp)
    {
        if (temp)
        {
            StateMechine.GetSingle().ChangeState(StateType.Run);
            Spwan.SetActive(true);
        }
        else
        {
            StateMechine.GetSingle().ChangeState(StateType.Pause);
            Spwan.SetActive(false);
        }
    }


    public void Detect()
    {
        enemy = GameObject.FindGameObjectsWithTag("enemy");
        // With no object tagged "enemy" left, normal mode settles the level, while endless mode
        // raises RET_AddWave and returns to Run. A state already asked for this frame, such as
        // the defeat from the last enemy's hit, is kept.
        if (enemy.Length == 0 && StateMechine.GetSingle().mNextState == null)
        {
            if (Endless == 0)
            {
                StateMechine.GetSingle().ChangeState(StateType.Settlement);
            }
            else
            {
                RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_AddWave, 1);
                this.stateUpdate(true);
            }
        }
    }

    public void SetSettle()
    {
        GameObject temp = Instantiate(winUI);
        temp.transform.SetParent(Uitransform, false);
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
    }

    public void SetSettleOver()
    {
        GameObject temp = Instantiate(deathUI);
        temp.transform.SetParent(Uitransform,false);
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_SetSettleOver, 1);
        RoleEventManagerText.GlobalSingleton().NotifyEvent((int)RoleEventType.RET_GoldSettleOver, 1);
    }

}
