using UnityEngine;

public class Bullet : MonoBehaviour
{
    bool is_enabled;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // The bullet is destroyed only after it has been visible once and then leaves view, so one
        // spawned off-screen survives until it first appears.
        if(GetComponent<Renderer>().isVisible)
        {
          is_enabled = true;
        }

        if(GetComponent<Renderer>().isVisible == false && is_enabled == true)
        {
             Destroy(gameObject);
        }
    }
}
