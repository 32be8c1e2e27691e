/*
 * Flies the camera along a Bezier path over timeToComplete seconds, facing either the model or its
 * own direction of travel. It then raises onPathCompleted and destroys both the path object and
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CameraMapScout : MonoBehaviour
{
    public float timeToComplete = 15f;

    public Slate.BezierPath bc;
    public Transform model;
    CampaignManager campaignManager;
    bool rotationRunning;
    public delegate void PathCompleted();
    public event PathCompleted onPathCompleted;

    void Start()
    {
        campaignManager = FindObjectOfType<CampaignManager>();
    }

    IEnumerator CStartScouting()
    {
        float timer = 0;
        float time = timeToComplete;
        while (timer < time)
        {
            // timer/time is the normalised path parameter: with timeToComplete 15, after 7.5 s the
            // camera is at GetPointAt(0.5).
            transform.position = bc.GetPointAt(timer / time);
            // A point 0.001 further along approximates the travel direction, which is used when no
            // model is assigned.
            Vector3 pPlus = bc.GetPointAt((timer / time) + 0.001f);
            Vector3 _direction = model != null ? (model.position - transform.position) : (pPlus - transform.position).normalized;
            Quaternion _lookRotation = Quaternion.LookRotation(_direction);
            transform.rotation = _lookRotation;
            timer += Time.deltaTime;
            // The check runs after timer advances, so the event and both Destroy calls happen in
            // the frame the parameter reaches 1.
            if (timer / time >= 1)
            {
                if (onPathCompleted != null)
                    onPathCompleted();
                Destroy(bc.gameObject);
                Destroy(this.gameObject);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void PlayMapScout()
    {
        // Stopping by name before starting keeps a single run active and restarts it from the
        // path's start; a coroutine started by name can only be stopped by name.
        StopCoroutine("CStartScouting");
        StartCoroutine("CStartScouting");
    }
}
