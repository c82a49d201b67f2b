/*
 * Drives a loading screen whose children are found by name in Awake: a status text, a progress
 * slider with a percent label, and a health tips object. Close destroys the whole screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour
{
    private Text loadingText;
    private Slider progress;
    private Text progressText;
    private GameObject healthTips;

    private void Awake()
    {
        loadingText = transform.Find("LoadingText").GetComponent<Text>();
        progress = transform.Find("Progress").GetComponent<Slider>();
        progressText = transform.Find("Progress/Text").GetComponent<Text>();
        healthTips = transform.Find("HealthTips").gameObject;
    }

    public void SetLoadingText(string str)
    {
        loadingText.text = str;
    }

    public void SetProgress(float p)
    {
        progress.value = p;
        // The cast truncates toward zero, so 0.999 shows as 99%.
        progressText.text = string.Format("{0}%", (int)(p * 100));
    }

    public void OnShowOrHideHealthTips(bool isShow)
    {
        healthTips.SetActive(isShow);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
