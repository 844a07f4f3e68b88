/*
 * Runs a column-matching game: each level puts a row of coloured bottom blocks at the screen's
 * bottom edge and a row of falling top blocks at its top edge, one block per column.
 * InitializeGame chooses the column count, builds the high-score key, draws divider lines,
 * allocates both rows and calls InstantiateLevel. When HandleCollisions runs, every column must
 * match in colour; a full match scores a point and starts the next level, and a mismatch sets
 * playing to false. Players swap bottom blocks with number keys, Left/Right plus Swap, or a screen
 * x position, and each swap raises the swapped event.
 */
using UnityEngine;
using System;


public class Grid : MonoBehaviour
{
    public Block blockPrefab;
    public GUIText highScoreText;
    public GUIText currentScoreText;
    public GUITexture pauseButton;
    /// <summary>
    /// Set to Time.time each time InstantiateLevel starts a level.
    /// </summary>
    private float levelStartedTime = 0f;
    public GameObject gridLine;

    public bool directionVertical = true;
    public int numPortraitColumns = 4;
    public int numLandscapeColumns = 7;
	
	private int numColumns;
    private int clearedCount;
    private int failedCount;

    /// <summary>
    /// A value of -1 means no column is highlighted for keyboard play; ColumnClicked(float) puts it
    /// back to -1.
    /// </summary>
    private int selectedColumn = -1;
    //==========SPEED============
    public float verticalBaseSpeed = 0.45f;
    public float horizontalBaseSpeed = 0.45f;
    public float verticalSpeedDropIncrease = 0.2f;
    public float horizontalSpeedDropIncrease = 0.2f;
    /// <summary>
    /// InstantiateLevel uses this as a modulo divisor, so it must be at least 1; with 1, speed is
    /// recalculated on every level.
    /// </summary>
    public int numToClearBeforeSpeedIncrease = 1;
    public float maxSpeed = 20f;
    public float speedConstant = 7f;
    public float blockHeight = 10f;
    //===========================
    public bool playing = true;
    /// <summary>
    /// Used as the PlayerPrefs key; with 4 columns, InitializeGame turns "HighScore" into
    /// "HighScore4", so each column count keeps its own record.
    /// </summary>
    private string highScoreString = "HighScore";
    /// <summary>
    /// Slot j holds the block for column j, in both arrays.
    /// </summary>
    private Block[] topBlocks;
    [HideInInspector]
    public Block[] bottomBlocks;

	private ScreenOrientation lastScreenOrientation;
    /// <summary>
    /// Becomes true after the first mismatch and stops IncrementClearedCount from saving high
    /// scores; only InitializeGame clears it.
    /// </summary>
    private bool continued = false;

    private static Grid thisGrid;
    /// <summary>
    /// Frame of the last handled collision, used to treat hits that land within a few frames as one
    /// event.
    /// </summary>
    private int lastFrame;
    /// <summary>
    /// Invoked with the bottom block after each in-range column swap; TutorialWaitForMatch
    /// subscribes to it.
    /// </summary>
    public Action<Block> swapped;
    // Use this for initialization
    void Start ()
    {
        InitializeGame();
    }
	/// <summary>
	/// Clears the per-block swapped flag on every bottom block.
	/// </summary>
	public void ResetSwappability(){
		foreach(Block b in bottomBlocks){
			b.swapped = false;
		}
	}
    public int GetNumColumns(){
		return numColumns;
	}
    // Update is called once per frame
    void Update ()
    {
        // Keys "1" to the column count map to column indices 0 to count-1.
        for (int a = 1; a <= numColumns; a++)
        { 
            if (Input.GetKeyDown(a.ToString()))
            {
                ColumnClicked(a - 1, true);
            }
        }



        // Q rebuilds the level in place without scoring.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            InstantiateLevel();
        }

        ManageOrientation();
        if (Input.GetButtonDown("Left")){
            Highlight(-1f);
        }
        if (Input.GetButtonDown("Right")){
            Highlight(1f);
        }
        if (Input.GetButtonDown("Swap")){
            // When selectedColumn is -1, ColumnClicked ignores the call because of its range
            // check.
            ColumnClicked(selectedColumn, true);
        }
    }
    /// <summary>
    /// Moves the keyboard selection with wrap-around and then shows the outline on the selected
    /// block only. From -1, moving left gives -2, which wraps to the last column, and moving right
    /// gives 0. An axis of 0 only refreshes the outlines.
    /// </summary>
    private void Highlight(float axis){
        if(axis != 0){ 
            if (axis < 0){
                if((selectedColumn -= 1) < 0){
                    selectedColumn = bottomBlocks.Length -1;
                }
            }else if (axis > 0){
                if((selectedColumn += 1) >= bottomBlocks.Length){
                    selectedColumn = 0;
                }
            }
        }
        if(selectedColumn < bottomBlocks.Length && selectedColumn >= 0){
            foreach(Block b in bottomBlocks){
                if(b == bottomBlocks[selectedColumn]){
                    b.GetComponent<Outline>().ShowHide_Outline(true);
                }else{
                    b.GetComponent<Outline>().ShowHide_Outline(false);
                }
            }
        }
    }
    public float GetLevelStartedTime(){
        return levelStartedTime;
    }
    /// <summary>
    /// Changes state only when a lock flag is set; with neither lock, the direction chosen in
    /// InitializeGame stays.
    /// </summary>
    void ManageOrientation()
    {
        if (PersistentVals.lockLandscape)
        {
            directionVertical = false;
            lastScreenOrientation = ScreenOrientation.LandscapeLeft;
        }
        else if (PersistentVals.lockPortrait)
        {
            directionVertical = true;
            lastScreenOrientation = ScreenOrientation.Portrait;
        }
    }
    /// <summary>
    /// The bottom row sits at screen y 0 and gets random colours.
    /// </summary>
    public void InstantiateBottomBlocks()
    {
        InstantiateBlockRow(bottomBlocks, 0, true);
		
		// If every block came out a basic colour, one random block is forced to a non-basic
		// colour, so the row always has at least one. Random.Range with int arguments excludes the
		// upper bound, so the index is always valid.
		foreach(Block b in bottomBlocks){
			if(!b.IsBasicColor())
				return;
		}
		
		bottomBlocks[UnityEngine.Random.Range(0, bottomBlocks.Length)].SetNonBasicColor();
    }
    public void InstantiateTopBlocks()
    {
        // The top row starts at the upper screen edge in basic colours and falls.
        InstantiateBlockRow(topBlocks, Camera.main.pixelHeight, false);
    }
    /// <summary>
    /// Reuses the block already in each slot and instantiates the prefab only for null slots, or
    /// for blocks Unity has destroyed, which compare equal to null. A y above 0 marks the block as
    /// falling.
    /// </summary>
    public void InstantiateBlockRow(Block[] blocks, float yScreenToWorldPosition, bool shouldRandomizeColor)
    {
        for (int j = 0; j < numColumns; j++)
        {
            Block block;

            if (blocks [j] == null)
            {
                GameObject copy = (GameObject)Instantiate (blockPrefab.gameObject);
                block = copy.GetComponent<Block> ();
            } else
            {
                block = blocks [j];
            }
            if (yScreenToWorldPosition > 0)
            {
                block.falling = true;
            } else
            {
                block.falling = false;
            }
            Camera camera = Camera.main;

            AdjustBlockScale(block);
            // Half of the block's world width, used to move its position from the column's left
            // edge to the column's centre.
            float distance = block.transform.localScale.x / 2;

            // The integer expression gives each column's left edge in pixels; with 800 px and 4
            // columns, column 2 starts at 400 px. Passing 10 as z sets the world depth in front of
            // the camera.
            block.transform.position = camera.ScreenToWorldPoint(new Vector3(j * camera.pixelWidth / numColumns, yScreenToWorldPosition, 10));
            block.transform.position = new Vector3(block.transform.position.x + distance, block.transform.position.y, block.transform.position.z);
            blocks[j] = block;
            block.gameObject.SetActive(true);
            
            if (shouldRandomizeColor)
            { 
                block.PickRandomColor();
            }else{
                block.SetBasicColor();
            }
        }
        // Re-applies the outline, because the row may hold newly created blocks.
        Highlight(0);
    }
    public Block[] GetTopBlocks(){
        return topBlocks;
    }
    /// <summary>
    /// Must follow ResetColumnSizes. SetSpeed runs after the top row exists because it reads each
    /// top block's Rigidbody2D.
    /// </summary>
    public void InstantiateLevel()
    {
        playing = true;
        levelStartedTime = Time.time;
        InstantiateBottomBlocks();
        InstantiateTopBlocks ();
        if (clearedCount % numToClearBeforeSpeedIncrease == 0)
        {
            SetSpeed ();
        }
    }
    /// <summary>
    /// Only clears the flag; the block objects stay in the scene.
    /// </summary>
    public void DestroyLevel(){
        playing = false;
    }
    /// <summary>
    /// Sizes a block to one column's width and 1/blockHeight of the view's height. With an
    /// orthographic size of 5 on a 16:9 screen, the view is 10 by about 17.8 units, so with 7
    /// columns and blockHeight 10 a block is about 2.54 by 1.
    /// </summary>
    public void AdjustBlockScale(Block block)
    {
        float cameraHeight = Camera.main.orthographicSize * 2f;
        float cameraWidth = cameraHeight * Screen.width / Screen.height * 1f;
        block.transform.localScale = new Vector3(cameraWidth / numColumns, cameraHeight / blockHeight, .1f);
    }
    /// <summary>
    /// Places numColumns-1 divider lines on the column boundaries, measured from the world x of the
    /// screen's left edge; 4 columns give lines at one quarter, one half and three quarters of the
    /// width.
    /// </summary>
    void InitializeColumnObjects()
    {
        float cameraHeight = Camera.main.orthographicSize * 2f;
        float cameraWidth = cameraHeight * Screen.width / Screen.height * 1f;
        float distance = cameraWidth / numColumns;
        float offset = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;

        for (int i = 1; i <= numColumns - 1; i++)
        {
            Vector3 position = Vector3.right * offset + Vector3.right * distance * i;
            GameObject columnObject = (GameObject) Instantiate (gridLine, position, Quaternion.identity);
            columnObject.SetActive(true);
        }
    }
    /// <summary>
    /// Looks up the scene's Grid on first use and caches it in the static field.
    /// </summary>
    public static Grid GetInstance()
    {
        if (thisGrid == null){
            thisGrid = FindObjectOfType<Grid>();
        }
        return thisGrid;

    }
    /// <summary>
    /// Sets each top block's gravity scale to base plus increase times clearedCount; on the
    /// vertical settings, 3 clears give 0.45 + 0.2 × 3 = 1.05.
    /// </summary>
    public void SetSpeed()
    {
        float baseSpeed;
        float speedDropIncrease;
        if (directionVertical)
        {
            baseSpeed = verticalBaseSpeed;
            speedDropIncrease = verticalSpeedDropIncrease;
        }
        else
        {
            baseSpeed = horizontalBaseSpeed;
            speedDropIncrease = horizontalSpeedDropIncrease;
        }
        float x = Mathf.Sqrt(clearedCount * clearedCount + speedConstant);
        float f = maxSpeed * clearedCount;
		float s = Mathf.Max(clearedCount, 1)*3;
        float y = Mathf.Log(s) / speedConstant + baseSpeed;
        foreach (Block c in topBlocks){
            c.GetComponent<Rigidbody2D>().gravityScale = baseSpeed + speedDropIncrease * (clearedCount);
        }
    }
    /// <summary>
    /// Acts only when more than three frames have passed since the last handled call (last 100,
    /// next accepted at 104), so several blocks landing together count once.
    /// </summary>
    public void HandleCollisions()
    {
        if (Time.frameCount > lastFrame + 3){
            if (BlockRowsMatch(true))
            {
                IncrementClearedCount();
                InstantiateLevel();
            }
            else
            {
                // Ending play this way makes PauseController open its menu and blocks further
                // high-score saves.
                continued = true;
                playing = false;
            }
            lastFrame = Time.frameCount;
        }
    }
    /// <summary>
    /// Checks every column without stopping early, so with clearing on, each matching pair is
    /// hidden even when the whole row fails. Returns true only if every column matches.
    /// </summary>
    public bool BlockRowsMatch(bool clearMatchedBlocks)
    {
        bool match = true;
        for (int i = 0; i < numColumns; i++)
        {
            if (topBlocks[i].currentColor != bottomBlocks[i].currentColor)
            {
				match = false;
            }
            else if(clearMatchedBlocks)
            {
                topBlocks[i].gameObject.SetActive(false);
                bottomBlocks[i].gameObject.SetActive(false);
            }
        }
		return match;
    }
    public void IncrementClearedCount()
    {
        clearedCount++;
        // PlayerPrefs.GetInt returns 0 for a key that has not been saved yet.
        int highScore = PlayerPrefs.GetInt(highScoreString);

        if (!continued && highScore < clearedCount){
			PlayerPrefs.SetInt(highScoreString, clearedCount);
			if(highScoreText != null)
				highScoreText.text = clearedCount.ToString();
		}
    }
    void InitializeGUIElements()
    {
        Camera camera = Camera.main;
    }
    /// <summary>
    /// Order matters here: numColumns must be set before the key, the dividers and the arrays are
    /// built, and ResetColumnSizes must size the arrays before InstantiateLevel fills them by
    /// index.
    /// </summary>
    void InitializeGame()
    {
		continued = false;
        clearedCount = 0;
        failedCount = 0;
        lastScreenOrientation = Screen.orientation;
        // A menu-chosen count of 3 or more overrides the orientation defaults; that branch leaves
        // the prefab's gravity and the direction as they were.
        if (PersistentVals.numCols >= 3)
        {
            numColumns = PersistentVals.numCols;
        }
        else if (lastScreenOrientation == ScreenOrientation.Portrait)
        {
            numColumns = numPortraitColumns;
            blockPrefab.GetComponent<Rigidbody2D>().gravityScale = verticalBaseSpeed;
            directionVertical = true;
        }
        else
        {
            numColumns = numLandscapeColumns;
            blockPrefab.GetComponent<Rigidbody2D>().gravityScale = horizontalBaseSpeed;
            directionVertical = false;
        }

        InitializeGUIElements();

        if (highScoreString.EndsWith("_"))
        {
            highScoreString += numColumns;
        }
        else if (highScoreString.EndsWith(numColumns.ToString()) == false)
        {
            highScoreString.Remove(highScoreString.Length - 1);
            highScoreString += numColumns;
        }

        if (highScoreText != null)
        {
            highScoreText.text = PlayerPrefs.GetInt(highScoreString).ToString();
        }
        InitializeColumnObjects();
        ResetColumnSizes();
        InstantiateLevel();
    }
    /// <summary>
    /// The layout area is empty; the method mainly refreshes the score text on each GUI event.
    /// </summary>
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
        if (currentScoreText != null)
        {
            currentScoreText.text = clearedCount.ToString();
        }
    }
    private void DestroyObjectsInArray(MonoBehaviour[] objects)
    {
        if (objects != null)
        {
            for (int j = 0; j < objects.Length; j++)
            {
                GameObject.Destroy(objects[j].gameObject);
            }
        }
    }
    /// <summary>
    /// Keeps the array references; InstantiateBlockRow later sees the destroyed entries as null and
    /// creates new blocks.
    /// </summary>
    public void DestroyTopColumns(){
        DestroyObjectsInArray(topBlocks);
    }
    /// <summary>
    /// Null arrays on the first run are skipped, and the fresh arrays of null slots make the next
    /// level create every block.
    /// </summary>
    void ResetColumnSizes()
    {
        DestroyObjectsInArray(topBlocks);
        DestroyObjectsInArray(bottomBlocks);
        topBlocks = new Block[numColumns];
        bottomBlocks = new Block[numColumns];
    }
    public void ColumnClicked(int i, bool alwaysSwap = true)
    {
        if (i >= 0 && i < topBlocks.Length)
        {
            bottomBlocks[i].Swap(alwaysSwap);
            if(swapped != null){
                swapped(bottomBlocks[i]);
            }
        }

    }
    /// <summary>
    /// Converts a screen x into a column: at 800 px with 4 columns, each column is 200 px, so x =
    /// 450 selects column 2. Then clears any keyboard highlight.
    /// </summary>
    public void ColumnClicked(float xPosition)
    {
        float width = Screen.width;
        float columnWidth = width / numColumns;
        ColumnClicked(Mathf.FloorToInt(xPosition / columnWidth),false);
        foreach(Block b in bottomBlocks){
            
            b.GetComponent<Outline>().ShowHide_Outline(false);
        }
        selectedColumn = -1;
    }
}
