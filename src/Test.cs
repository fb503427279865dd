/*
 * Runs three connection checks against a PlayerIO game service when the scene starts, writing each
 * check's progress to its own TextMesh panel. Start connects with a random user id; on success it
 * installs an endpoint filter and passes the client to authenticateSuccess. That method starts
 * check 2 (create-or-join a room) and check 3 (create a room, then join it). Success callbacks set
 * T1PASS, T2PASS and T3PASS, which FixedUpdate reads once its tick counter reaches CAP to report
 * any check still unfinished.
 */
using System;
using PlayerIOClient;
using System.Collections.Generic;
using UnityEngine;


public class Test : MonoBehaviour {
	
/// <summary>
/// Counts FixedUpdate calls and is compared against CAP to trigger the one-time timeout report.
/// </summary>
int TIMER;
bool T1PASS;
bool T2PASS;
bool T3PASS;
/// <summary>
/// Number of fixed-update ticks to wait before unfinished checks are reported as failed.
/// </summary>
int CAP = 600;
	
	// Use this for initialization
	void Start () {
		Trace(1,"Connect()...");
		// Random.Range with ints excludes the upper bound, so the user id gets a suffix from 0 to
		// 9999 and repeated runs usually connect as different users.
		PlayerIO.Connect(
			"your-game-id",            //Game id
			"public",                                //connectionID
			"userid"+UnityEngine.Random.Range(0,10000),                            //userid
			null,                            //authentication argument
			null,
			delegate(Client client) {
                Trace(1,"Test 1 Success...");
                T1PASS=true;
				// The filter is set before authenticateSuccess runs, so it is already in place
				// when the room calls are made.
				client.Multiplayer.GameServerEndpointFilter = GameServerEndpointFilterDelegate;
                authenticateSuccess(client);
			},                        //Function to run on connect success
			delegate(PlayerIOError error){
                Trace(1,"Test 1 Fail. Connect() Error: "+error.Message);
			}                        //Function to run on connect failed
		);
	}
	
public void authenticateSuccess(Client client) {
        Trace(2,"CreateJoinRoom...");
        // The try only catches exceptions thrown synchronously by the call; failures reported
        // later arrive through the error delegate.
        try{
        // The room id is the connecting user's id, so check 3 adds a "_c" suffix to use a
        // different room.
        client.Multiplayer.CreateJoinRoom(
            client.ConnectUserId,                            //Room id
            "YGNConnectingTest",                            //RoomType
            false,                            //Visible
            null,                            //Roomdata pass to created room
            null,                            //Join data
            delegate (Connection connection){
                Trace(2,"Room Created! Test 2 Success.");
                T2PASS=true;
            },
            delegate (PlayerIOError error){
                Trace(2,"Test 2 Fail. CreateJoinRoom Error: "+error.Message);
            }
        );
        }catch(Exception e)
        {

                Trace(2,"Test 2 Fail. CreateJoinRoom Exception: "+e.Message);
        }

        Trace(3,"CreateRoom...");
        try{
        // Check 3 passes only if CreateRoom and the nested JoinRoom both succeed; each step's
        // error delegate reports its own failure.
        client.Multiplayer.CreateRoom(
            client.ConnectUserId+"_c",                        //Room id
            "YGNConnectingTest",                            //RoomType
            false,                            //Visible
            null,                            //Roomdata pass to created room
            delegate (string roomID)     //Function to run when server has responded with a room created message
            {
                    Trace(3,"Room Created! ("+roomID+").");
                    
                    Trace(3,"Joining Room...");
                    client.Multiplayer.JoinRoom(
                            roomID,                        //Room id
                            null,                        //Join data
                            delegate (Connection connection){
                            Trace(3,"Room Joined! Test 3 Success");
                            T3PASS=true;
                            },
                            delegate (PlayerIOError error){
                            Trace(3,"Test 3 Fail. JoinRoom Error: "+error.Message);
                            }
                    );
            },
            delegate (PlayerIOError error) {
                    Trace(3,"Test 3 Fail. CreateRoom Error: "+error.Message);
                }
        );
        }catch(Exception e)
        {
                Trace(3,"Test 3 Fail. CreateRoom Exception: "+e.Message);
        }


    }
    
    public void Trace(int test,string s)
    {
            // The output panels are child objects named Output1 to Output3, chosen by the test
            // number.
            TextMesh tm = (TextMesh)transform.Find("Output"+test).GetComponent(typeof(TextMesh));
            tm.text+="\n"+s;
    }
    
      void FixedUpdate()
    {
        TIMER++;
        // Testing for equality rather than >= makes the report fire once, because TIMER keeps
        // counting afterwards.
        if(TIMER==CAP)
        {
            if(!T1PASS)
            {
                Trace(1,"Test 1 Fail.");
            }
            if(!T2PASS)
            {
                Trace(2,"Test 2 Fail.");
            }
            if(!T3PASS)
            {
                Trace(3,"Test 3 Fail.");
            }
            
            
            }
        
    }
        /// <summary>
        /// Keeps endpoints in their original order and logs each dropped one. For example, ports
        /// 80, 8184 and 443 leave only the 8184 endpoint.
        /// </summary>
        List<ServerEndpoint> GameServerEndpointFilterDelegate(List<ServerEndpoint> endpoints){
		List<ServerEndpoint> filteredEndpoints = new List<ServerEndpoint>();
		for (int i=0; i<endpoints.Count; i++) {
			//Removes all end points that use port 80 or 443
			if(endpoints[i].Port!=80&&endpoints[i].Port!=443)
			{
				filteredEndpoints.Add(endpoints[i]);
			}else{
				Debug.Log("Filtering "+endpoints[i].Address+" : "+endpoints[i].Port);
			}
		}
		return filteredEndpoints;
	}

}
