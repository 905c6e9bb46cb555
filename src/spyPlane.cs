/*
 * A plane that moves sideways at 250 units per second and drops one propaganda item at its own
 * position on the first frame it is visible. It is removed on any frame its renderer reports not
 * visible, or when a bullet hits it.
 */
using UnityEngine;

public class SpyPlane : MonoBehaviour
{
    public GameObject propaganda;
    int dir;
    bool has_dropped;
    bool was_visible = false;
   
    // Start is called before the first frame update
    void Start()
    {
        // The integer range gives 0, 1 or 2. Only 0 moves right, so leftward flight is twice as
        // likely.
        dir = Random.Range(0,3);
    }

   // Update is called once per frame
    void Update()
    {

        if(GetComponent<Renderer>().isVisible)
          {
            was_visible = true;
          }else{
                Destroy(gameObject);
          }  

         if(GetComponent<Renderer>().isVisible)
         {
              if(!has_dropped)
              {
                   Instantiate(propaganda, transform.position, transform.rotation);
                   has_dropped = true;
              }
             
              if(dir == 0)
              {
                   transform.Translate(Vector3.right * (250f * Time.deltaTime));
                   // The negative x scale mirrors the sprite to face right. It is reapplied every
                   // frame.
                   transform.localScale = new Vector3(-30f,30f,1f);
              }else
              {
                   transform.Translate(Vector3.right * -(250f * Time.deltaTime));
              }
         }
    }

    private void OnTriggerEnter(Collider other)
    {
         if(other.tag == "Bullet")
         {
               Destroy(gameObject);
         }
    }
}
