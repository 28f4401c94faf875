/*
 * Moves a wagon along the nodes of a PathWay. Each frame it turns toward objectToMoveTowards,
 * steps forward along its facing, and advances the target once the current node is near. Its speed
 * is set from outside every frame. setNewPath stops the motion by clearing follow, while
 * setCustomStartNode restarts it from a node picked by name.
 */
using UnityEngine;

public class TrainWayPointFollow : MonoBehaviour {
	public Transform objectToMoveTowards;
	public PathWay path;
	public float speed;
	public float turnSpeed;
	public int currentNodeIndex;
	private Transform currentNodeTrasform;
	public bool isCustomStart;

	private bool follow=true;


	void start(){
		follow = false;

		Debug.Log ("TrainWayPointFollow starts");

		if (isCustomStart) 
			setCustomStartNode (objectToMoveTowards.gameObject);
		else 
			currentNodeTrasform = path.nodes [currentNodeIndex];	
		
		
	}
	void Update () {

		if (follow) {

			// Both rates are clamped to 0–1, so a frame moves at most one unit; speed 10 at 0.02 s
			// moves 0.2 units.
			var rotateRate = Mathf.Clamp01(turnSpeed * Time.deltaTime);

			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(objectToMoveTowards.position - transform.position), rotateRate);

            var moveRate= Mathf.Clamp01(speed * Time.deltaTime);
			transform.position += transform.forward*moveRate;

			Debug.DrawLine (this.transform.position, objectToMoveTowards.position, Color.cyan);

			checkAndChangeNextNode ();
		}

	}

	void checkAndChangeNextNode(){

		// A node counts as reached within 2 units, after which the next node becomes the target;
		// the last node stays the target.
		if( (transform.position-path.nodes [currentNodeIndex].transform.position).magnitude<2.0f){

			if (currentNodeIndex < path.nodes.Length - 1)
				currentNodeIndex++;

			objectToMoveTowards = path.nodes [currentNodeIndex];
		}

		// On a circular path the index wraps to 0 as soon as it reaches the last node, so the loop
		// restarts from node 0.
		if (path.isCircular) {

			if (path.nodes.Length - 1 == currentNodeIndex) {

				currentNodeIndex = 0;
				objectToMoveTowards=path.nodes[currentNodeIndex];
				currentNodeTrasform=path.nodes[currentNodeIndex];
			}
		}

	}

	public void setNewPath(PathWay path_){

		Debug.Log ("setting New Path for"+this.gameObject.name);
		this.path = path_;
		this.currentNodeIndex = 0;
		this.objectToMoveTowards = this.path.nodes[currentNodeIndex];
		this.currentNodeTrasform = this.path.nodes[currentNodeIndex];
		follow=false;
	}

	public void setCustomStartNode(GameObject customStartNode){
		Debug.Log ("setting new path with custom node");
		for (int i = 0; i < this.path.nodes.Length; i++) {

			// Nodes are matched by name; if none matches, the index and target stay as they were,
			// but follow is still set to true.
			if(customStartNode.name==this.path.nodes[i].name){

				Debug.Log ("---->customNodeIndex:"+i);
				this.currentNodeIndex=i;
				this.objectToMoveTowards=this.path.nodes[i];		
				currentNodeTrasform=objectToMoveTowards.transform;
				break;
			}		
		}
		follow=true;
	}
}
