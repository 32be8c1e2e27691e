/*
 * Moves a platform back and forth between its start position and GoalPosition, reversing
 * GoingToGoal each time it arrives. When the GameManager raises enemyArrived, a server sends its
 * direction and position to the other peers through ReturnStateFromServer, and GetStateFromServer
 * sends them on request. Peers that receive these values overwrite their own state with the
 * server's.
 */
using UnityEngine;

public class Lift : MonoBehaviour 
{
    public bool GoingToGoal = true;
    public Vector3 Position = new Vector3();
    public Vector3 GoalPosition = new Vector3();

    private Vector3 _defaultPosition;
    private bool _active;
    /// <summary>
    /// This is the speed in units per second, because it is MoveTowards' largest step each frame.
    /// </summary>
    private float TimeSmooth = 2f;
    private GameManager gManager;


    public void Start()
    {
        _defaultPosition = transform.position;
        _active = true;
        gManager = GameObject.FindObjectOfType<GameManager>();
        // This needs a GameManager in the scene; Start fails before subscribing if there is none.
        gManager.enemyArrived += PlayerConnectedOnServer;
    }

    public void Update()
    {
        if (!_active) return;

        if (GoingToGoal)
        {
            transform.position = Vector3.MoveTowards(transform.position, GoalPosition, TimeSmooth * Time.deltaTime);
            // Exact equality works because MoveTowards returns the target itself once it is within
            // one step.
            if (transform.position == GoalPosition)
            {
                GoingToGoal = false;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, _defaultPosition, TimeSmooth * Time.deltaTime);
            if (transform.position == _defaultPosition)
            {
                GoingToGoal = true;
            }
        }
    }


    private void PlayerConnectedOnServer(Transform player)
    {
        if (Network.isServer)
        {
            GetComponent<NetworkView>().RPC("ReturnStateFromServer", RPCMode.Others, GoingToGoal, transform.position);
        }
    }

    [RPC]
    public void GetStateFromServer()
    {
        GetComponent<NetworkView>().RPC("ReturnStateFromServer", RPCMode.Others, GoingToGoal, transform.position);
    }
    [RPC]
    public void ReturnStateFromServer(bool tGoingToGoal, Vector3 pos)
    {
        GoingToGoal = tGoingToGoal;
        transform.position = new Vector3(pos.x, pos.y, pos.z);
    }

}
