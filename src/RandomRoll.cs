using UnityEngine;

/// <summary>
/// Throws a die with a random impulse and spin when asked.
/// </summary>
public class RandomRoll : MonoBehaviour {
    Vector3 initialPos;
    Quaternion initialRot;
    Rigidbody miRigid;
    public float forceAmount = 3;
	// Use this for initialization
	void OnStart () {
        initialPos = transform.position;
	}
	
    void OnEnable() {
        gameObject.SetActive(true);
        initialPos = transform.position;
        initialRot = transform.rotation;
    }

    /// <summary>
    /// rollDice needs the Rigidbody stored here.
    /// </summary>
    void Start()
    {
        miRigid = GetComponent<Rigidbody>();

    }

    /// <summary>
    /// Puts the die back where, and as it was turned, when it was enabled.
    /// </summary>
    public void reset()
    {
        transform.rotation = initialRot;
        transform.position = initialPos;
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
