/*
 * Keeps a Unity Vector3 as three plain float fields; the Vector3 property builds a new vector on
 * read and copies all three components on write.
 */
using UnityEngine;

public struct BellariaVector3 {
    public float x;
    public float y;
    public float z;

    public BellariaVector3(Vector3 vector) {
        x = vector.x;
        y = vector.y;
        z = vector.z;
    }

    public Vector3 Vector3 {
        get {
            return new Vector3(x, y, z);
        }
        set {
            x = value.x;
            y = value.y;
            z = value.z;
        }
    }
}
