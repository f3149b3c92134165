/*
 * Save record of an episode: its ID, checkpoint records and endless score.
 */
using System.Collections.Generic;
using FreakData;

public class SerializableEpisode
{
    public Enums.Episode ID;

    public List<SerializableCheckpoint> Checkpoints;

    public float EndlessScore;
}
