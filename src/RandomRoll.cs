using UnityEngine;

/// <summary>
/// Throws a die with a random impulse and spin when asked.
/// </summary>
public class RandomRoll : MonoBehaviour {
    Transform initialPos;
    Rigidbody miRigid;
    public float forceAmount = 3;
	// Use this for initialization
	void OnStart () {
        initialPos = transform;
	}
	
    void OnEnable() {
        gameObject.SetActive(true);
        initialPos = transform;
    }

    /// <summary>
    /// rollDice needs the Rigidbody stored here.
    /// </summary>
    void Start()
    {
        miRigid = GetComponent<Rigidbody>();

    }

    /// <summary>
    /// initialPos refers to this same transform, not a copy, so reset moves the object to where it
    /// already is.
    /// </summary>
    public void reset()
    {
        transform.rotation = initialPos.rotation;
        transform.position = initialPos.position;
    }

    public void rollDice()
    {
        miRigid.useGravity = true;
        // Impulse and torque are each scaled by a random 1 to 2, so every throw differs. With
        // forceAmount 3 the push is 3 to 6.
        miRigid.AddForce(-transform.up * forceAmount * Random.Range(1.0f, 2.0f), ForceMode.Impulse);
        miRigid.AddRelativeTorque(-transform.right * forceAmount * Random.Range(1.0f, 2.0f), ForceMode.Force);
    }
}
