using ValdaRa;
using UnityEngine;
public class PigMoneyData
{
    private static PigMoneyData _instance;

    public static PigMoneyData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PigMoneyData();
            }
            return _instance;
        }
    }

    private float dayMax = 0;

    public void DayUpdate()
    {
        // Order matters: today's balance is copied before it is reset to zero.
        LastDayPigMoney = TodayDayPigMoney;
        TodayDayPigMoney = 0;
    }

    public float LastDayPigMoney
    {
        get { return PlayerPrefs.GetFloat("LastDayPigMoney",0); }
        set { PlayerPrefs.SetFloat("LastDayPigMoney",value);}
    }

    public float TodayDayPigMoney
    {
        get { return PlayerPrefs.GetFloat("TodayDayPigMoney",0); }
        set
        {
            // Values above dayMax are stored as dayMax; a dayMax of 0 (none set) caps nothing.
            // dayMax itself is not saved in PlayerPrefs.
            if (dayMax > 0 && value > dayMax)
            {
                value = dayMax;
            }
          
            PlayerPrefs.SetFloat("TodayDayPigMoney",value);
        }
    }
}
