using UnityEngine;

public class FollowFiammella : MonoBehaviour
{
    public GameObject Fiammella;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies x and y only; keeping z preserves this object's depth.
        transform.position = new Vector3(Fiammella.transform.position.x, Fiammella.transform.position.y, transform.position.z);
    }
}
