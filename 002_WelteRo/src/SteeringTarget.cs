/*
 * Moves a target marker to each left click, flattened to z = 0, and passes that point to an
 * optional SteeringArrive, which it first seeds with the marker's start position.
 */
using UnityEngine;
using SteerTrack;

public class SteeringTarget : MonoBehaviour
{
    public SteeringArrive AgentArrive;
    void Start()
    {
        Time.timeScale = 1;
        if (AgentArrive != null)
        {
            AgentArrive._vecTarget = transform.position;
        }
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 vecClickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            vecClickPos.z = 0;

            transform.position = vecClickPos;
            if (AgentArrive != null)
            {
                AgentArrive._vecTarget = vecClickPos;
            }
        }
    }
}
