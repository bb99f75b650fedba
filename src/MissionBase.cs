/*
 * Tags a level object with the MissionName it was entered as.
 */
using UnityEngine;

public class MissionBase : MonoBehaviour {

    public MissionName m_MissionName;
}
