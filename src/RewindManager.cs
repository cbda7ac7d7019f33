using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Rewind Manager/Rewind Manager")]
public class RewindManager : MonoBehaviour
{
    public enum Accuracy { High, Medium, Low }

    public static GameObject RewindObj;
    public static float RewindSpeed = 1.0f;
    public static bool RewindStarted, Enabled = true, Freezed;

    public List<GameObject> RewUnits = new List<GameObject>();
    public int RewindDuration = 10;
    public int AccuracyFactor = 10;
    public float TimeToDestroyObj;
    public Accuracy RecAccuracy;
    private int _rewPoint;

    private void Awake()
    {
        RewindObj = gameObject;
    }

    public void StartRewind()
    {
        RewindStarted = true;
        _rewPoint = RewindDuration * AccuracyFactor - 1;
        foreach (var unit in RewUnits) { unit.GetComponent<RewindUnit>().StartRewindThis(); }
    }

    private void LateUpdate()
    {
        if (!RewindStarted) { return; }

        foreach (var unit in RewUnits.ToArray())
        {
            var point = unit.GetComponent<RewindUnit>().RewData[_rewPoint];
            unit.transform.position = point.ThisPos;
            unit.transform.rotation = point.ThisRot;
            unit.transform.localScale = point.ThisScale;
            if (point.JustInstantiated) { RewUnits.Remove(unit); Destroy(unit); }
        }

        if (--_rewPoint >= 0) { return; }

        foreach (var unit in RewUnits) { unit.GetComponent<RewindUnit>().RestoreAllParam(0, true); }
        RewindStarted = false;
    }

    public void Freeze(bool freeze)
    {
        Freezed = freeze;
        foreach (var unit in RewUnits)
        {
            var rewindUnit = unit.GetComponent<RewindUnit>();
            if (freeze) { rewindUnit.StopAllAnim(); rewindUnit.StopAllSound(); }
            else { rewindUnit.RestoreAllParam(rewindUnit.RewData.Length - 1, false); }
        }
    }
}
