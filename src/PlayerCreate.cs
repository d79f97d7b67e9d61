using UnityEngine;

public class PlayerCreate : MonoBehaviour
{
    public GameObject Object;

    // Use this for initialization
    void Start()
    {
        // Spawns the prefab at this marker and then disables the marker so only one copy exists.
        Instantiate(Object, this.transform.position, this.transform.rotation);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
