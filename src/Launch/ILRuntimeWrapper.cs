/*
 * A persistent singleton that runs and stops coroutines for callers. It calls the save callback
 * when the app pauses or quits, and the back callback when the app resumes. Until InitMainDelegat
 * runs, these app events do nothing.
 */
using System;
using System.Collections;
using UnityEngine;

public class ILRuntimeWrapper : UnitySingleton<ILRuntimeWrapper>
{
    private Action saveGame;
    private Action backGame;

    public void InitMainDelegat(Action saveGame, Action backGame)
    {
        this.saveGame = saveGame;
        this.backGame = backGame;
    }

    public Coroutine DoCoroutine(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }

    public void IStopCoroutine(Coroutine coroutine)
    {
        StopCoroutine(coroutine);
    }

    public void IStopAllCoroutine()
    {
        StopAllCoroutines();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (saveGame != null)
            {
                saveGame();
            }
        }
        else
        {
            if (backGame != null)
            {
                backGame();
            }
        }
    }

    private void OnApplicationQuit()
    {
        if (saveGame != null)
        {
            saveGame();
        }
    }
}
