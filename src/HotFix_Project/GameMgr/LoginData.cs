/*
 * Counts claimed login days. OnGet adds one and stamps the time from GameLaunch.netTime.
 */
using System;

[Serializable]
public class LoginData
{
    public int loginDay;
    public DateTime lastTime;

    public LoginData()
    {
        loginDay = 0;
        // new DateTime() is DateTime.MinValue, so lastTime starts at the earliest possible date.
        lastTime = new DateTime();
    }

    public void OnGet()
    {
        loginDay++;
        lastTime = GameLaunch.Instance.netTime;
    }
}
