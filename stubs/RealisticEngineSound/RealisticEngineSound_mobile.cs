// Stand-in for the engine-sound asset (RealisticEngineSound_mobile), written from this project's caller PlayerCarCtrl: holds the engine's RPM, no sound device.
using UnityEngine;

public class RealisticEngineSound_mobile : MonoBehaviour
{
    public float engineCurrentRPM = 0;
}
