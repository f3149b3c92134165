/*
 * Records the player car's position and rotation every frame and replays the previous run for the
 * same episode and checkpoint on a ghost car. Start loads the saved run, LateUpdate appends the
 * new pose and plays back by one shared frame index, and OnDisable saves the new recording under
 * the same key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GhostCarScript : MonoBehaviour {
    private List<BellariaVector3> oldPositions;
    private List<BellariaVector3> currentPositions;
    private List<BellariaQuaternion> oldRotations;
    private List<BellariaQuaternion> currentRotations;
    private bool record = true;
    private bool play = false;
    private GameObject ghostCarObject;
    /// <summary>
    /// One counter drives both recording and playback, so frame n of the ghost matches the nth pose
    /// stored in the earlier run.
    /// </summary>
    private int frame = 0;

    // Use this for initialization
    private void Start()
    {
        // Without initialized progression the script disables itself. The lists then stay null,
        // and OnDisable saves nothing.
        if (PlayerProgression.Initialized) {
            // A null result means no saved run exists, and the script then only records.
            GhostCarData ghostCarData = BellariaUtils.LoadGhostCar(GameInfo.CurrentEpisode, GameInfo.CurrentCheckpoint);
            currentPositions = new List<BellariaVector3>();
            currentRotations = new List<BellariaQuaternion>();
            if (ghostCarData != null) {
                play = true;
                ghostCarObject = Instantiate(Resources.Load<GameObject>("Vehicles/Ghost")) as GameObject;
                // The ghost starts on the player car's current pose.
                ghostCarObject.transform.position = FindObjectOfType<Car>().transform.position;
                ghostCarObject.transform.rotation = FindObjectOfType<Car>().transform.rotation;
                oldPositions = ghostCarData.Positions;
                oldRotations = ghostCarData.Rotations;
            }
            else {
                oldPositions = new List<BellariaVector3>();
                oldRotations = new List<BellariaQuaternion>();
            }
        }
        else {
            enabled = false;
        }
	
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (record) {
            currentPositions.Add(new BellariaVector3(Car.instance.transform.position));
            currentRotations.Add(new BellariaQuaternion(Car.instance.transform.rotation));
        }
        if (play) {
            // When the stored run is shorter than the current one, the ghost stays on its last
            // replayed pose.
            if (frame < oldPositions.Count) {
				
                ghostCarObject.transform.position = oldPositions[frame].Vector3;
                ghostCarObject.transform.rotation = oldRotations[frame].Quaternion;
            }
        }
        frame++;
    }

    private void OnDisable()
    {
        // The lists stay null only when Start found progression uninitialized, so nothing is saved
        // then.
        if (currentPositions == null) return;
        BellariaUtils.SaveGhostCar(new GhostCarData { Positions = currentPositions, Rotations = currentRotations }, GameInfo.CurrentEpisode, GameInfo.CurrentCheckpoint);
    }
}
