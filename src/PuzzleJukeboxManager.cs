/*
 * Runs the jukebox song-order puzzle. Start resets the picks. Then CheckRecordsPlacement and
 * CheckCoin move a button blocker away and open the jukebox once the three records are placed and
 * the coin is inserted. Button clicks arrive as "place song name". PlaceAndCheckSongNames stores
 * up to five picks in order and shows each pick's label on the display, and on play it compares
 * the order with song_button1 to song_button5. A correct order records progress and reloads
 * houses_basement after a second, while a skip records it and fades back.
 */
using UnityEngine;
using System.Collections;

public class PuzzleJukeboxManager : MonoBehaviour
{
    /// <summary>
    /// Display positions for the first to fifth pick, from left to right; pick n uses songPlace n.
    /// </summary>
    public Vector3 songPlace1 = new Vector3(-.49f, -.26f, -.1f);
    public Vector3 songPlace2 = new Vector3(-.302f, -.142f, -.1f);
    public Vector3 songPlace3 = new Vector3(0, 0, -.1f);
    public Vector3 songPlace4 = new Vector3(.3f, -.15f, -.1f);
    public Vector3 songPlace5 = new Vector3(0.48f, -.28f, -.1f);

    /// <summary>
    /// Sized 6 in Start. Slots 1 to 5 hold the picks in order, and slot 0 is never written.
    /// </summary>
    public string[] songNames;
    /// <summary>
    /// Count of picks so far, from 0 to 5, which is also the index of the latest pick in songNames.
    /// </summary>
    public int songNumber;

        //Adds the listeners
    private void OnEnable()
    {
        Messenger.AddListener("puzzle close", OnPuzzleClose);
        Messenger<string>.AddListener("place song name", PlaceAndCheckSongNames);
        Messenger.AddListener("skip houses_basement_jukebox_puzzle", OnPuzzleSolved);
        Messenger.AddListener("skip puzzle", OnPuzzleSolved);


    }

    //Removes the listeners
    private void OnDisable()
    {
        Messenger.RemoveListener("puzzle close", OnPuzzleClose);
        Messenger<string>.RemoveListener("place song name", PlaceAndCheckSongNames);
        Messenger.RemoveListener("skip houses_basement_jukebox_puzzle", OnPuzzleSolved);
        Messenger.RemoveListener("skip puzzle", OnPuzzleSolved);
        Messenger.Broadcast("show hint");
    }

    //Initiation of the starting values and scenerio checks
    void Start()
    {
        songNumber = 0;
        // A new array of nulls means every visit starts with no picks.
        songNames = new string[6];

        if (TAMCXML.CheckAction("insert_jukebox_coin") == true)
        {
            Messenger.Broadcast("show skip"); // Allows the skip button to show
        }


        CheckRecordsPlacement();
        CheckCoin();
           
    }
    //Checks to see if the first pass of the game has completed and the clues have been found then starts the puzzle
    public void CheckRecordsPlacement()
    {
        // All three record actions are needed, and if any one is missing the blocker stays in
        // place.
        if ((TAMCXML.CheckAction("put_record_1")) && (TAMCXML.CheckAction("put_record_2")) && (TAMCXML.CheckAction("put_record_3"))) // Checks to see if the collected notes finds have been completed
        { 
            Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 18);
            TAMCXML.SetAvailable ("insert_jukebox_coin");
            GameObject blocker = GameObject.Find("button_blocker");// Block the first button interaction
            // Only x changes here, and CheckCoin later changes only y.
            blocker.transform.position = new Vector3(.1f,blocker.transform.position.y, blocker.transform.position.z); // moves the object out of the camera range
        }
    }


    //The buttons are activated based on the player input
    private void PlaceAndCheckSongNames(string songName)
    {
        //Directions for what each of the buttons do
        if (songName == "song_button_stop")
        {

            GameObject.Find("song_button_stop").GetComponent<Renderer>().enabled = true;
            StartCoroutine("ButtonPause");
            songNumber = 0;
            // Hides each picked button's pressed sprite and blanks its slot. Empty or null slots
            // find no object and are skipped.
            for (int i = 1; i < 6; i++)
            {
                GameObject nameToErease = GameObject.Find(songNames[i]);
                if (nameToErease != null) { nameToErease.GetComponent<Renderer>().enabled = false; }
                songNames[i] = "";
            }
            // Hides all eight labels, so song_names1 to song_names8 must all exist or GetComponent
            // is called on null.
            for (int i = 1; i < 9; i++)
            { GameObject.Find("song_names" + i).GetComponent<Renderer>().enabled = false; }

        }


        else if (songName == "song_button_play")
        {
            GameObject.Find("song_button_play").GetComponent<Renderer>().enabled = true;
            StartCoroutine("ButtonPause");
            // The order must be exactly song_button1 to song_button5 in slots 1 to 5. Fewer than
            // five picks never match, since the empty slots hold null or empty strings.
            if (songNames[1] == "song_button1" && songNames[2] == "song_button2" && songNames[3] == "song_button3" && songNames[4] == "song_button4" && songNames[5] == "song_button5")
            {
                Messenger.Broadcast("jukebox song sfx");
                StartCoroutine("OnPuzzleComplete");
            }
            else
            {
                // A wrong order clears the picks the same way stop does.
                Messenger.Broadcast("jukebox song fail sfx");
                songNumber = 0;
                for (int i = 1; i < 6; i++)
                {
                    GameObject nameToErease = GameObject.Find(songNames[i]);
                    if (nameToErease != null) { nameToErease.GetComponent<Renderer>().enabled = false; }
                    songNames[i] = "";
                }
                for (int i = 1; i < 9; i++)
                { GameObject.Find("song_names" + i).GetComponent<Renderer>().enabled = false; }
            }
        }
        // This step adds the selected button as long as there are less than five songs selected
        else
            if (songNumber < 5)
            {
                // Scans every slot, so a button that is already picked returns early without
                // changing the count.
                foreach (string checkPoints in songNames)
                {
                    if (songName == checkPoints) { return; } // If the button has already been selected then it doesn't play and doesn't add another song
                }
                songNumber = songNumber + 1;
                songNames[songNumber] = songName;
                GameObject.Find(songName).GetComponent<Renderer>().enabled = true; // The button switchs to the other sprite

                // The last character of the button name picks its label, so song_button3 gives
                // song_names3; this relies on single-digit names.
                string number = songName[songName.Length - 1].ToString(); // this is used to get the pitch of the printed note in the lcd to the correct position
                // Example: if song_button3 is the first pick, songNumber is 1 and song_names3
                // moves to songPlace1, at (-0.49, -0.26, -0.1).
                if (songNumber == 1)
                { GameObject.Find("song_names" + number).transform.localPosition = songPlace1; }
                else if (songNumber == 2)
                { GameObject.Find("song_names" + number).transform.localPosition = songPlace2; }
                else if (songNumber == 3)
                { GameObject.Find("song_names" + number).transform.localPosition = songPlace3; }
                else if (songNumber == 4)
                { GameObject.Find("song_names" + number).transform.localPosition = songPlace4; }
                else if (songNumber == 5)
                { GameObject.Find("song_names" + number).transform.localPosition = songPlace5; }
                GameObject.Find("song_names" + number).GetComponent<Renderer>().enabled = true;
            }
    }
// This is a delay for the sprite image playing time
    public IEnumerator ButtonPause()
    {
        // Pause 
        yield return new WaitForSeconds(1);
        // Both pressed sprites are hidden one second after either button is pressed.
        GameObject.Find("song_button_play").GetComponent<Renderer>().enabled = false;
        GameObject.Find("song_button_stop").GetComponent<Renderer>().enabled = false;
        
    }
    //Checks whether the coin has been inserted and makes the puzzle playable and skippable
    public void CheckCoin()
    {
        // It runs after CheckRecordsPlacement in Start, so the blocker first moves in x and then
        // in y.
        if (TAMCXML.CheckAction("insert_jukebox_coin") == true)// if inserted, it unblocks the jukebox buttons
        {
            TAMCXML.SetSkippable ("houses_basement_jukebox_puzzle");
			TAMCXML.SetAvailable ("jukebox_puzzle");
            Messenger.Broadcast("show skip"); // Allows the skip button to show
            GameObject blocker = GameObject.Find("button_blocker");
            blocker.transform.position = new Vector3(blocker.transform.position.x, -.7f, blocker.transform.position.z); // moves the object out of the camera range
            // The jukebox door swaps from open to closed and the numbers strip fades in.
            GameObject.Find("door_open").GetComponent<SpriteMan>().HideTween(1, 0);
            GameObject.Find("door_close").GetComponent<Renderer>().enabled = true;
            GameObject.Find("door_close").GetComponent<SpriteMan>().ShowTween(0, 1);
            GameObject.Find("song_numbers12345").GetComponent<Renderer>().enabled = true;
            GameObject.Find("song_numbers12345").GetComponent<SpriteMan>().ShowTween(0, 1);

		}
    }
        // this scene is loaded through the back button (close puzzle)
    private void OnPuzzleClose()
    {
        if (GameObject.Find("fade_black"))
            Destroy(GameObject.Find("fade_black"));

        GameObject blackInfo = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        blackInfo.name = "fade_out_black";
        blackInfo.GetComponent<CrossFade>().FadeOut();
        StartCoroutine(LoadScene("houses_basement", 1.0f));
    }

    private IEnumerator LoadScene(string scnName, float scnTime)
    {
        // Pause 
        yield return new WaitForSeconds(scnTime);
        Application.LoadLevel(scnName);
    }

    // When the puzzle is successful it waits, records the progress and returns to the scene
    public IEnumerator OnPuzzleComplete()
    {
        // Pause 
        yield return new WaitForSeconds(1);
        // Reached only after a correct play, it loads the scene straight away with no fade
        // overlay.
        TAMCXML.SetAction("jukebox_puzzle");
        TAMCXML.SetAvailable("pathway_discovered");
        Application.LoadLevel("houses_basement");
    }

    //This is triggered by the skip
    private void OnPuzzleSolved()
    {
        // The skip path records the same action but does not make pathway_discovered available.
        TAMCXML.SetAction("jukebox_puzzle");
        Messenger.Broadcast("puzzle solved");
        GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1);
        OnPuzzleClose();
    }
    

   

}
