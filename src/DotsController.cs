/*
 * Runs a timed tap mini-game on UI children. Awake gathers the dot buttons and knife anchors and
 * fills the sliders, and one second later the countdown in Update starts along with a coroutine
 * that flashes one random dot at a time. DotsHelper reports clicks back to this class, and
 * timerInUse is the shared switch: it gates the countdown, the spawner loop and the hit and fail
 * counters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;



public class DotsController : MonoBehaviour {

    private List<Transform> dots;
    private List<RectTransform> knifePosition;
    public Transform knifeGO;

    private Transform dotsPosForKnife;
   
    private Slider HPSlider, TimeSlider;
   
    public string imagePath, dotImagePath;
    private TMPro.TextMeshProUGUI lblCounter;
   
    //objekat koji se pojavljuje
    private int maxCounter = 10, currentCounter;
    private int maxFails = 3, fails;
    /// <summary>
    /// Seconds left; Awake sets it to 19, Update lowers it each frame and each DecreaseTimer call
    /// takes off 5.
    /// </summary>
    private float timer;
    private bool timerInUse;

    void Awake () {
        dotsPosForKnife = transform.parent.Find("dotsPosForKnife");
        knifeGO = dotsPosForKnife.Find("imgKnife");
        knifeGO.gameObject.SetActive(false);

        HPSlider = transform.parent.Find("HPSlider").GetComponent<Slider>();
        TimeSlider = transform.parent.Find("TimeSlider").GetComponent<Slider>();
        lblCounter = transform.parent.Find("lblCounter").GetComponent<TMPro.TextMeshProUGUI>();
        //za tacke koje utpucu
        for (int i = 0; i < transform.childCount-6; i++)
        {
            // Every child except the last six becomes a dot and stays hidden until the spawner
            // shows it.
            GameObject go = transform.GetChild(i).gameObject;
            Button b = go.GetComponent<Button>();
            go.SetActive(false);
            if (dots == null)
            {
                dots = new List<Transform>();
            }
            dots.Add(transform.GetChild(i));
        }
        //za pozicije noza
        for (int i = 0; i < dotsPosForKnife.childCount; i++)
        {
            RectTransform rT = dotsPosForKnife.GetChild(i).GetComponent<RectTransform>();
            if (knifePosition==null)
            {
                knifePosition = new List<RectTransform>();
            }
            knifePosition.Add(rT);
        }

        timer = 19;
        TimeSlider.maxValue = timer;
        TimeSlider.minValue = 0;
        TimeSlider.value = timer;

        HPSlider.maxValue = maxFails;
        HPSlider.minValue = 0;
        HPSlider.value = maxFails;
        lblCounter.text = maxCounter.ToString();
        // Invoke calls a parameterless method by name, here the private StartCoroutine below, one
        // second after Awake.
        Invoke("StartCoroutine", 1);
    }
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        if (timerInUse)
        {
            timer -= Time.deltaTime;
            if (timer>0)
            {
                TimeSlider.value = timer;
            }
            else
            {
                TimeSlider.value = timer;
                timerInUse = false;
                EndGame();
            }
        }
    }
    /// <summary>
    /// Selecteds the dot.
    /// </summary>
    /// <param name="name">Object's name.</param>
    public void SelectedDot(string name)
    {
        if (knifePosition != null && knifePosition.Count > 0)
        {
            // The knife moves only if an anchor has the clicked dot's name; the dot is then hidden
            // and the knife shown there until the spawner's cycle hides it.
            RectTransform r = knifePosition.FirstOrDefault(g => g.name == name);
            GameObject dot = dots.FirstOrDefault(n => n.name == name).gameObject;
            RectTransform rR = knifeGO.GetComponent<RectTransform>();
            if (r != null)
            {
                rR.transform.position = r.transform.position;
                knifeGO.gameObject.SetActive(true);
                dot.SetActive(false);
            }          
        }
    }
    private void StartCoroutine()
    {
        timerInUse = true;
       StartCoroutine("RandomPointsSpawner");
    }
    IEnumerator RandomPointsSpawner()
    {
        // Each cycle takes 1.5 s: a 0.5 s pause, then one random dot visible for 1 s; the loop
        // ends once the timer reaches 0 or timerInUse is cleared.
        while (timer > 0 && timerInUse)
        {
            yield return new WaitForSeconds(0.5f);
            //Spawnovanje
            int randomIndex = UnityEngine.Random.Range(0,dots.Count);
            DotsHelper dH = dots[randomIndex].GetComponent<DotsHelper>();
            dots[randomIndex].gameObject.SetActive(true);

            yield return new WaitForSeconds(1);

            // If time ran out during the 1-second wait, the coroutine stops here and leaves the
            // current dot visible.
            if (timer<= 0)
            {
                yield break;
            }
            dots[randomIndex].gameObject.SetActive(false);
            knifeGO.gameObject.SetActive(false);
        }
    }
    public void IncreaseFails()
    {
        if (!timerInUse)
        {
            return;
        }
        fails++;
        // With maxFails 3, the first fail shows 2, the second 1, and the third gives 0, which
        // zeroes the slider and calls EndGame.
        float calculate = maxFails - fails;
        if (calculate > 0)
        {
            HPSlider.value = calculate;
        }
        else
        {
            HPSlider.value = 0;
            EndGame();
        }
    }
    /// <summary>
    /// Povecava se counter tacno
    /// </summary>
    public void IncreaseCounter()
    {
        if (!timerInUse)
        {
            return;
        }
        // Each hit lowers the shown count by one, from 10 down to 1; a hit when currentCounter is
        // already 9 leaves it unchanged and clears timerInUse, ending the spawner after its
        // current cycle.
        if (currentCounter < maxCounter-1)
        {
            currentCounter++;
        }
        else
        {
            Debug.LogError("Zavrsen je zadatak");
            timerInUse = false;
        }
        lblCounter.text = (maxCounter - currentCounter).ToString();
    }
    public void DecreaseTimer()
    {
        timer -= 5;
        Debug.LogError("Smanjen timer za 5s");
    }
    private void EndGame()
    {
        timerInUse = false;
        Debug.LogError("GOTOVA JE IGRA ZA MOMKA");
    }
}
