/*
 * Records an object's transform, plus rigidbody velocities when present, into the fixed-size
 * history buffer RewData so a RewindManager can play it back. Start registers the object with the
 * manager, sizes and seeds the buffer, then starts Record. Every sample interval, Record shifts
 * all slots one step toward index 0 and writes the current state into the last slot.
 * StartRewindThis, RestoreAllParam, StopAllAnim and StopAllSound reverse, resume or halt physics,
 * audio pitch and legacy Animation speeds around a rewind.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("Rewind Manager/Rewind Unit")]
public class RewindUnit : MonoBehaviour
{
    public RewindTimeData[] RewData;
    private GameObject _rewManager;
    private float _accuracy;
    private List<String> _thisAnimNames;
    private float[] _thisAnimSpeed;
    private float _thisAudioPitch;

    private void Start()
    {
        // InitObj must run before Record starts, since Record reads RewData and _accuracy.
        _rewManager = RewindManager.RewindObj;
        _rewManager.GetComponent<RewindManager>().RewUnits.Add(gameObject);
        InitObj();
        StartCoroutine(Record());
    }

    public void InitObj()
    {
        _thisAnimNames = new List<String>();
        // The slot count is RewindDuration times AccuracyFactor, e.g. 10 and 10 give 100 slots.
        // Index 0 holds the oldest sample and the last index the newest.
        var rewLen = _rewManager.GetComponent<RewindManager>().RewindDuration
                     *_rewManager.GetComponent<RewindManager>().AccuracyFactor;

        RewData = new RewindTimeData[rewLen];

        for (var i = 0; i < RewData.Length; i++) { RewData[i] = new RewindTimeData { ThisAnimPoint = String.Empty }; }

        // Flags the newest slot. Record's shifting carries the flag toward index 0 one step per
        // sample and clears it behind.
        if (_rewManager.GetComponent<RewindManager>().TimeToDestroyObj <= 0)
        {
            RewData[RewData.Length - 1].JustInstantiated = true;
        }

        // Sets the seconds between samples. With High (0.1 s) a 100-slot buffer spans 10 seconds,
        // and with Low (1 s) it spans 100 seconds.
        switch (_rewManager.GetComponent<RewindManager>().RecAccuracy)
        {
            case RewindManager.Accuracy.High:
                _accuracy = 0.1f;
                break;
            case RewindManager.Accuracy.Medium:
                _accuracy = 0.5f;
                break;
            case RewindManager.Accuracy.Low:
                _accuracy = 1;
                break;
        }

        // Stores each clip's normal speed so rewinding can negate it and RestoreAllParam can put
        // it back.
        if (gameObject.GetComponent<Animation>() != null)
        {
            foreach (AnimationState aState in animation)
            {
                _thisAnimNames.Add(aState.name);
            }

            _thisAnimSpeed = new float[_thisAnimNames.Count];

            for (var i = 0; i < _thisAnimSpeed.Length; i++)
            {
                _thisAnimSpeed[i] = gameObject.animation[_thisAnimNames[i]].speed;
            }
        }

        // Keeps the normal pitch, which RestoreAllParam restores after rewinding.
        if (gameObject.GetComponent<AudioSource>() != null) { _thisAudioPitch = audio.pitch; }
        SetLastActivity();
    }

    /// <summary>
    /// Filling every slot with the current state means a rewind before the buffer has filled holds
    /// the object at its present pose instead of default values.
    /// </summary>
    public void SetLastActivity()
    {
        for (var i = 0; i < RewData.Length; i++)
        {
            RewData[i].ThisPos = gameObject.transform.position;
            RewData[i].ThisRot = gameObject.transform.rotation;
            RewData[i].ThisScale = gameObject.transform.localScale;
        }

        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            for (var i = 0; i < RewData.Length; i++)
            {
                RewData[i].ThisRigAngVelocity = rigidbody.angularVelocity;
                RewData[i].ThisRigVelocity = rigidbody.velocity;
                RewData[i].ThisRigMagnitue = rigidbody.velocity.magnitude;
            }
        }
    }

    /// <summary>
    /// Saves the present state into the newest slot and makes the rigidbody kinematic so physics
    /// does not move it during playback. Audio and animations then play backwards, e.g. pitch 1
    /// with RewindSpeed 2 becomes -2.
    /// </summary>
    public void StartRewindThis()
    {
        SetAllParam();
        if (gameObject.GetComponent<Rigidbody>() != null) { gameObject.rigidbody.isKinematic = true; }
        if (gameObject.GetComponent<AudioSource>() != null) { audio.pitch = -audio.pitch * RewindManager.RewindSpeed; }

        if (gameObject.GetComponent<Animation>() != null)
        {
            for (var i = 0; i < _thisAnimSpeed.Length; i++)
            {
                gameObject.animation[_thisAnimNames[i]].speed = -_thisAnimSpeed[i] * RewindManager.RewindSpeed;
            }
        }
    }

    /// <summary>
    /// Resumes normal play from slot rewPoint: physics takes that slot's velocities, and pitch and
    /// animation speeds return to the values saved in InitObj. With rewriteAllData the whole buffer
    /// is overwritten with the current state, discarding older history.
    /// </summary>
    public void RestoreAllParam(int rewPoint, bool rewriteAllData)
    {
        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            gameObject.rigidbody.isKinematic = false;
            gameObject.rigidbody.velocity = RewData[rewPoint].ThisRigVelocity;
            gameObject.rigidbody.angularVelocity = RewData[rewPoint].ThisRigAngVelocity;
        }

        if (gameObject.GetComponent<AudioSource>() != null) { audio.pitch = _thisAudioPitch; }

        if (gameObject.GetComponent<Animation>() != null)
        {
            for (var i = 0; i < _thisAnimSpeed.Length; i++)
            {
                gameObject.animation[_thisAnimNames[i]].speed = _thisAnimSpeed[i];
            }
        }
        if (rewriteAllData) { gameObject.GetComponent<RewindUnit>().SetLastActivity(); }
    }

    /// <summary>
    /// Writes only the newest slot. Record calls it after shifting, so the buffer always ends with
    /// the latest state.
    /// </summary>
    public void SetAllParam()
    {
        RewData[RewData.Length - 1].ThisPos = gameObject.transform.position;
        RewData[RewData.Length - 1].ThisRot = gameObject.transform.rotation;
        RewData[RewData.Length - 1].ThisScale = gameObject.transform.localScale;

        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            RewData[RewData.Length - 1].ThisRigAngVelocity = rigidbody.angularVelocity;
            RewData[RewData.Length - 1].ThisRigVelocity = rigidbody.velocity;
            RewData[RewData.Length - 1].ThisRigMagnitue = rigidbody.velocity.magnitude;
        }
    }

    /// <summary>
    /// Speed 0 freezes every clip listed in InitObj.
    /// </summary>
    public void StopAllAnim()
    {
        if (gameObject.GetComponent<Animation>() != null)
        {
            for (var i = 0; i < _thisAnimSpeed.Length; i++) { gameObject.animation[_thisAnimNames[i]].speed = 0; }
        }
    }

    /// <summary>
    /// Pitch 0 halts the source's playback without changing the saved normal pitch.
    /// </summary>
    public void StopAllSound()
    {
        if (gameObject.GetComponent<AudioSource>() != null) { audio.pitch = 0;  }
    }

    /// <summary>
    /// Runs for the object's lifetime.
    /// </summary>
    private IEnumerator Record()
    {
        while (true)
        {
            // While rewinding, disabled or frozen, the buffer is left untouched and the loop only
            // waits a moment before checking again.
            if (!RewindManager.RewindStarted && RewindManager.Enabled && !RewindManager.Freezed)
            {
                // Shifting runs from oldest to newest, so each slot copies its successor before
                // that successor is overwritten. The newest slot keeps its old value until
                // SetAllParam runs.
                for (var i = 0; i < (RewData.Length - 1); i++)
                {
                    RewData[i].ThisPos = RewData[i + 1].ThisPos;
                    RewData[i].ThisRot = RewData[i + 1].ThisRot;
                    RewData[i].ThisScale = RewData[i + 1].ThisScale;
                    // Clearing the source after copying moves the flag rather than duplicating it.
                    RewData[i].JustInstantiated = RewData[i + 1].JustInstantiated;
                    RewData[i + 1].JustInstantiated = false;
                }

                if (gameObject.GetComponent<Rigidbody>() != null)
                {
                    for (var i = 0; i < (RewData.Length - 1); i++)
                    {
                        RewData[i].ThisRigVelocity = RewData[i + 1].ThisRigVelocity;
                        RewData[i].ThisRigMagnitue = RewData[i + 1].ThisRigMagnitue;
                        RewData[i].ThisRigAngVelocity = RewData[i + 1].ThisRigAngVelocity;
                    }
                }

                if (gameObject.GetComponent<Animation>() != null)
                {
                    for (var i = 0; i < (RewData.Length - 1); i++)
                    {
                        RewData[i].ThisAnimPoint = RewData[i + 1].ThisAnimPoint;
                    }
                }

                if (!RewindManager.Freezed) { SetAllParam(); }

                yield return new WaitForSeconds(_accuracy);
            }
            else
            {
                yield return new WaitForSeconds(0.0001f);
            }
        }
    }
}
