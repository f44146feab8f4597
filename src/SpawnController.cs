/*
 * Runs zombie waves. Each wave raises the quota in LiveZombie, which TPSA_AI_Eyes compares with
 * the shared spawn counter, and ZombieKilled starts the next wave once kills match the quota. The
 * wave number is shown on screen for three seconds, and a kills-over-quota label refreshes every
 * frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class SpawnController : MonoBehaviour
{
    public Text WaveInfoLable;
    public Text WaveLabel;
    public Text WaveLabelShadow;
    public static int CurrentWaveNumber;
    public static int MaxCountZombie = 5;

    public static int LiveZombie = 0;
    public static int DeadZombie = 0;


    void Start()
    {
        CurrentWaveNumber = 0;
        StartWave();
    }

    void ZombieKilled()
    {
        DeadZombie++;
        if (LiveZombie == DeadZombie)
        {
            StartWave();
        }
    }
    
    void StartWave()
    {
        CurrentWaveNumber++;
        // Resetting the shared spawn counter lets spawners fill the new quota from zero.
        TPSA_AI_Eyes.counter = 0;
        DeadZombie = 0;
        // The quota grows by five per wave: wave 1 allows 5 zombies and wave 3 allows 15.
        LiveZombie = MaxCountZombie * CurrentWaveNumber;
       

        StartCoroutine(ShowWave());
    }

    IEnumerator ShowWave()
    {
        
        WaveLabel.text = ("Wave " + CurrentWaveNumber);

        WaveLabel.enabled = true;
        WaveLabelShadow.enabled = true;
        yield return new WaitForSeconds(3);

        WaveLabel.enabled = false;
        WaveLabelShadow.enabled = false;

        


    }


    void Update()
    {
        WaveInfoLable.text = DeadZombie + "/" + LiveZombie;
        WaveLabelShadow.text = WaveLabel.text;
    }
}
