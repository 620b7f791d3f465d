using UnityEngine;

public class LeS : MonoBehaviour {

	public GameObject finish;	//(optional) End position for lightning
    public GameObject child;    //Child prefab
	public float speed;			//Lightning flying speed
	public string names;		//Identifier for our object

	public float start_time;	//Time at startup
	public float start_width;	//width at startup
	public float end_width;		//width at end
	//For child lightning
	public int max_child;		//Maximum lightning on the run
	public int number_child;	//Number of children lightning
	public int Id_child;		//temporary identifier for our object
	


      void Start() {
		// Children ignore the speed and max_child they were given, and live 2 s against 3 s for
		// the parent.
		if (names == "child") {
			GetComponent<Light>().enabled = false;		//We disabled the component light
			GetComponent<LensFlare>().enabled = false;	//We disabled the flare for prefab
			speed = 15;									//default speed for child lightning
			max_child = 0;								//max child = 0  , default for child lightning
			
			Destroy(gameObject, 2f);

		}
		else {

           Id_child = 1;
           Destroy(gameObject, 3);
		}
		
        GetComponent<TrailRenderer>().startWidth = start_width;
        GetComponent<TrailRenderer>().endWidth = end_width;

  		
		if (finish != null) {
			transform.LookAt(finish.transform); // Look at endpoint
			}
	
		start_time = Time.time;    	//Start time at startup
	}
	
	
	void LateUpdate () {
		// A speed of zero is set on hitting the finish, which freezes motion and stops branching.
		if (speed != 0) {
			transform.Translate( Vector3.forward*Time.deltaTime*speed );
			transform.Rotate( Vector3.right*Time.deltaTime );
			transform.Translate( new Vector3(Random.Range(-50f,50f), Random.Range(-50f,50f), 0) * Time.deltaTime);
				
			// Branches only from a bolt with Id_child above zero: the parent gets 1 and its
			// children 0, so branching stops one level deep. At most one child every 0.05 s, up to
			// max_child.
			if (((start_time+0.05f) < Time.time) && (number_child < max_child) && (Id_child > 0) && (start_width > 0.1)) {
				CreateChildLS();
				number_child++;
				start_time = Time.time;
				}
		}
			
		if (finish != null) {
			transform.LookAt(finish.transform); // Look at endpoint
			}
	}
	
	// Finish ? 
	// Stop !
	void OnTriggerEnter( Collider other )  
	{  
		if ((finish != null) && (other.gameObject == finish))  
		{  
			speed = 0;
 			Destroy(gameObject, 0.5f);			// Destroy our lightning
        }  
    }  
	
	//CreateChildLS
	void CreateChildLS() {
		GameObject child_lightning = Instantiate(child, transform.position, Random.rotation);
		// Parented so the child moves with the bolt and is destroyed when the parent is.
		child_lightning.transform.parent = gameObject.transform;
		child_lightning.GetComponent<LeS>().Id_child = Id_child-1;			//default 0
		child_lightning.GetComponent<LeS>().names = "child";				//default
		child_lightning.GetComponent<LeS>().finish = null;					//default for child
		// Child is a third as wide; with the default width of 2 that gives about 0.67, and it
		// keeps its own Id_child of 0 so it never branches again.
		child_lightning.GetComponent<LeS>().start_width = start_width/3f;	//Change start width for child lightning
		child_lightning.GetComponent<LeS>().end_width = end_width/3f;		//Change end width for child lightning
		}	
}
