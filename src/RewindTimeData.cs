using UnityEngine;

public class RewindTimeData
{
    public Vector3 ThisPos, ThisScale, ThisRigVelocity, ThisRigAngVelocity;
    public Quaternion ThisRot;
    public float ThisRigMagnitue;
    public string ThisAnimPoint;
    public bool JustInstantiated;
}
