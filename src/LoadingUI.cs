/*
 * Loading screen. Start begins the async scene load and runs two coroutines: one cycles a random
 * tip each second, the other smooths the bar toward the load progress and then finishes the load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour
{
    private Text msgTxt;
    private Slider opSlider;
    private Text opTxt;

    void Awake()
    {
        msgTxt = transform.Find("Text").GetComponent<Text>();
        opTxt = transform.Find("content/Text").GetComponent<Text>();
        opSlider = transform.Find("content").GetComponent<Slider>();
    }

    void Start()
    {
        Singleton<GameFacade>.Instance.SceneManager.LoadSceneAsync();
        StartCoroutine(UpdateRanTxt());
        StartCoroutine(LoadingCon());
    }

    IEnumerator LoadingCon()
    {
        opSlider.value = 0;
        float op = 0;
        opTxt.text = (opSlider.value * 100).ToString("0.0");
        while (opSlider.value < 1)
        {
            op = Singleton<GameFacade>.Instance.SceneManager.GetProgress();
            // A reported progress of exactly 0.9 counts as complete, so the bar can reach 1.
            if (op == .9f) { op = 1; }

            // Moves a fraction of the remaining gap each frame; at 60 fps the factor is about
            // 0.067, so 0→1 first gives about 0.067. It only approaches the target, hence the 0.99
            // snap below.
            opSlider.value = Mathf.Lerp(opSlider.value, op, Time.deltaTime * 4);
            opTxt.text = (opSlider.value * 100).ToString("0.0");

            if (opSlider.value >= .99f)
            {
                opSlider.value = 1;
                opTxt.text = (opSlider.value * 100).ToString("0.0");
                break;
            }
            yield return null;
        }
        // Holds the full bar for half a second before finishing the scene load.
        yield return new WaitForSeconds(.5f);
        Singleton<GameFacade>.Instance.SceneManager.LoadSceneAsyncEnd();
    }

    IEnumerator UpdateRanTxt()
    {
        msgTxt.text = Defines.randomMsg[UnityEngine.Random.Range(0, Defines.randomMsg.Length)];
        yield return new WaitForSeconds(1);
        // Waits on a fresh copy of itself, so it repeats every second until this object stops.
        yield return StartCoroutine(UpdateRanTxt());
    }
}
