/*
 * Stores the chosen team number, clamped so that only 0 or 1 is kept, for example 5 becomes 1.
 */
using UnityEngine;

public class SelectTeam : MonoBehaviour
{
    public int iTeamNum;
    public void SeletTeam(int _iTeamNum)
    {
        _iTeamNum = Mathf.Clamp(_iTeamNum, 0, 1);
        iTeamNum = _iTeamNum;
    }
}
