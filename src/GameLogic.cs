/*
 * Runs a 4x4 board of sliding, merging number tiles. Each grid cell holds a Tile whose Transform
 * is one of 16 sprite objects created once, and empty cells hold "parked" tiles moved off the
 * board to parkPos instead of being destroyed. A MoveLeft, MoveRight, MoveUp or MoveBottom call
 * rearranges tiles in the array, sets their targets and merge flags, and raises moving.
 * MoveElements then animates the tiles each frame, and once all of them arrive, PrepareGrid parks
 * the merged-away tiles and AddRandom spawns a 2. FindSolutions reports whether any move is still
 * possible, and GetCoords writes its result into the shared vec2.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour {
    
    public int[] vec2;
    Vector3 parkPos;
    /// <summary>
    /// rnd1 and rnd2 hold the two starting cells, and AddRandom reuses rnd1 as an index into
    /// tmpArr.
    /// </summary>
    public int rnd1;
    public int rnd2;
    public List<int> tmpArr;
    public bool moving = false;

    /// <summary>
    /// Holds the SmoothDamp velocity for each board index, looked up by the tile's gridPos.
    /// </summary>
    private Vector3[] speed;

    /// <summary>
    /// k is the scan cursor shared by the four move methods and FindSolutions.
    /// </summary>
    int k;
    float magnitude;
    int initSort;
    float boundsSize;
    /// <summary>
    /// Set to 0 for left, 1 for right, 2 for up and 3 for bottom, and passed to the particle
    /// effect.
    /// </summary>
    int dir;

    public ParticleController particles;

    public GameManager gameManager;

    /// <summary>
    /// World position of each cell, indexed row * 4 + column, read in Init from scene objects named
    /// "1" to "16".
    /// </summary>
    public Vector3[] elementPos = new Vector3[16];

    /// <summary>
    /// Resets the tile to an unmerged 2 and moves it to parkPos. Every scan treats a parked tile as
    /// an empty cell.
    /// </summary>
    public void Park(int i, int j)
    {
        grid[i, j].nominal = 2;
        grid[i, j].merged = false;
        grid[i, j].destroy = false;
        grid[i, j].isParked = true;

        grid[i, j].moveTo = parkPos;
        grid[i, j].animated = false;

        grid[i, j].trf.position = parkPos;
    }

    public int size;

    /// <summary>
    /// Tile is a struct, so writes through grid[i, j] change the array element while tmp in the
    /// move methods is a separate copy. gridPos is the cell the tile occupies, moveToPos is the
    /// cell it slides into, and destroy marks a tile consumed by a merge that is still sliding onto
    /// its partner.
    /// </summary>
    public struct Tile
    {
        public int gridPos;
        public int nominal;
        public bool merged;
        public bool destroy;
        public bool isParked;
        public Transform trf;
        public Size size;
        public SpriteRenderer spriteRenderer;
        public Vector3 moveTo;
        public bool animated;
        public int moveToPos;
    }
    public Tile[,] grid;
    /// <summary>
    /// With init false the board is left empty, so LoadGame can fill it with Add.
    /// </summary>
    public void Init(Transform initialElement, bool init) {
        moving = false;
        tmpArr = new List<int>();
        parkPos = new Vector3(20, 20, 20);
        size = 4;
        
        grid = new Tile[size, size];
        speed = new Vector3[16];

        for (int a=0; a<16; a++)
        {
            elementPos[a] = GameObject.Find((a + 1).ToString()).transform.position;
            // Every cell position gets the same fixed depth.
            elementPos[a].z = -0.6239465f;

            speed[a] = new Vector3(0, 0, 0);
        }
       
        initSize = gameManager.initialElement.localScale;

        vec2 = new int [2];

        rnd1 = Random.Range(0, 16);
        rnd2 = Random.Range(0, 16);

        // Redraws until the two starting cells differ.
        while (rnd1 == rnd2) {
            rnd2 = Random.Range(0, 16);
        }


        for (int i = 0; i < 16; i++)
        {
            // For example, i = 6 gives row 1 and column 2 in vec2.
            GetCoords(i);

            grid[vec2[0], vec2[1]].trf = (Instantiate(initialElement, parkPos, Quaternion.identity) as Transform).GetComponent<Transform>();
            grid[vec2[0], vec2[1]].size = grid[vec2[0], vec2[1]].trf.GetComponent<Size>();
            grid[vec2[0], vec2[1]].spriteRenderer = grid[vec2[0], vec2[1]].trf.GetComponent<SpriteRenderer>();
            grid[vec2[0], vec2[1]].gridPos = i;
            grid[vec2[0], vec2[1]].trf.parent = gameManager.parent;
        }

        // initSort is the normal draw order that PullFromDestroyLvl restores. boundsSize is twice
        // the sprite width, the distance at which a merging tile fires its particles.
        initSort = grid[0, 0].spriteRenderer.sortingOrder;
        boundsSize = grid[0, 0].spriteRenderer.sprite.bounds.size.x * 2;

        for (int i = 0; i < size; i++)
		{
            for (int j = 0; j < size; j++)
	        {
                Park(i, j);
	        }
		}

        if (init){
            Add(rnd1, 2);
            Add(rnd2, 2);
        }
	}

    /// <summary>
    /// Places value nom at board index pos, reusing the Transform already in that cell and
    /// overwriting its tile. It also resets the draw order and sprite, since the object may come
    /// from a merged-away tile.
    /// </summary>
    public void Add(int pos, int nom)
    { 
        GetCoords(pos);

        grid[vec2[0], vec2[1]].gridPos = pos;

        grid[vec2[0], vec2[1]].nominal = nom;
        grid[vec2[0], vec2[1]].merged = false;
        grid[vec2[0], vec2[1]].destroy = false;
        grid[vec2[0], vec2[1]].isParked = false;

        grid[vec2[0], vec2[1]].moveTo = elementPos[pos];
        grid[vec2[0], vec2[1]].animated = false;

        grid[vec2[0], vec2[1]].trf.position = elementPos[pos];

        grid[vec2[0], vec2[1]].size.Init();

        PullFromDestroyLvl(vec2[0], vec2[1]);

        ChangeSpriteForced(vec2[0], vec2[1], nom);
    }

    /// <summary>
    /// Collects the index of every parked cell and spawns a 2 in one of them at random. A full
    /// board gets nothing.
    /// </summary>
    public void AddRandom()
    {
        tmpArr.Clear();

        for (int i=0; i<size; i++)
        {
            for (int j=0; j<size; j++) 
            {
                if (grid[i, j].isParked)
                {
                    tmpArr.Add(GetPos(i, j));
                }
            }
        }

        if (tmpArr.Count > 0)
        {
            rnd1 = Random.Range(0, tmpArr.Count);
            Add(tmpArr[rnd1], 2);
        }
    }

    public void GetCoords(int index) {
        // For example, index 13: column 13 % 4 = 1, row (13 - 1) / 4 = 3, and GetPos(3, 1) gives 1
        // + 4 * 3 = 13 back.
        vec2[1] = index % size;
        vec2[0] = (index-vec2[1]) / size;
    }

    public int GetPos(int x, int y) {
        return y+size*x;
    }
    


    Vector3 initSize;

    public void MoveElements(string moveDir) {

        int flag = 0;

        for (int i = 0; i < size; i++) {
            for (int j = 0; j < size; j++) {
                // Parked tiles are never animated.
                if (grid[i, j].isParked != true)
                {
                    magnitude = (grid[i, j].moveTo - grid[i, j].trf.position).magnitude;

                    if (magnitude > 0.01f)
                    {
                        // A merged-away tile fires its particle effect once, when it comes within
                        // boundsSize of its partner, and animated stops a repeat.
                        if (grid[i, j].destroy && grid[i, j].animated == false && magnitude < boundsSize) {
                            particles.ShootWhite(grid[i, j].moveToPos, dir);
                            grid[i, j].animated = true;
                        }
                        
                     
                       // The velocity is kept in speed for the tile's current board index, with a
                       // smoothing time of four frames' deltaTime.
                       grid[i, j].trf.position = Vector3.SmoothDamp(grid[i, j].trf.position, grid[i, j].moveTo, ref speed[grid[i, j].gridPos], Time.deltaTime * 4f);

                        // flag counts tiles still more than 0.01 away, and tiles within that
                        // distance snap exactly onto their target.
                        flag++;
                    }
                    else {
                        grid[i, j].trf.position = grid[i, j].moveTo;
                    }
                }
            }
        }
        if (flag == 0)
        {
            moving = false;
        }

        // Once every tile has arrived, the board is tidied and a new tile is added in the same
        // frame.
        if (!moving) {
            PrepareGrid();
            AddRandom();
        }
    }

    /// <summary>
    /// Clears the merged and animated flags so the next move can merge again. Tiles marked destroy
    /// are parked, turning them back into empty cells.
    /// </summary>
    void PrepareGrid(){
        for (int i = 0; i < size; i++) {
		    for (int j = 0; j < size; j++) {
                grid[i,j].merged = false;
                grid[i, j].animated = false;
                if (grid[i, j].destroy == true) {
                        grid[i, j].nominal = 2;
                        grid[i, j].moveToPos = 0;
                        grid[i, j].trf.position = parkPos;
                        grid[i, j].isParked = true;
                        grid[i, j].destroy = false;
                        grid[i, j].moveTo = parkPos;
                }
                grid[i, j].destroy = false;
            }
        }
    }

    /////////////
    //MOVE LEFT//
    /////////////

    public void MoveLeft() {
        // Columns are scanned from left to right so the leftmost tiles settle first. Each tile
        // then walks left one cell at a time: it swaps into an empty or destroy cell, merges with
        // an equal unmerged neighbour, and stops otherwise. For example, the row [2, 2, 4, _]
        // becomes [4, 4, _, _] with 4 points, because the merged 4 blocks the second 4.
        dir = 0;
        for (int i = 0; i < size; i++) {
		    for (int j = 0; j < size; j++) {
                //LeftCondition
                if (!grid[i, j].isParked && !grid[i, j].destroy){ 
                    k = j;
                    while(k>=0){
                        if (k-1 < 0) {
                            break;
                        }
                        // A destroy tile counts as empty: the moving tile takes its slot, and the
                        // swapped-out tile keeps its moveTo, so it still slides onto the tile it
                        // merged with.
                        if (grid[i, k-1].destroy || grid[i, k-1].isParked) {

                            Tile tmp = grid[i, k-1];
                            grid[i, k-1] = grid[i, k];
                            // Both swapped tiles get their gridPos updated, so gridPos always
                            // matches the array cell they sit in.
                            grid[i, k-1].gridPos = GetPos(i, k-1);
                            grid[i,k-1].moveToPos = grid[i,k-1].gridPos;
                            grid[i, k-1].moveTo = elementPos[grid[i, k-1].gridPos];
                            grid[i, k] = tmp;
                            grid[i, k].gridPos = GetPos(i, k);

                            moving = true;
                        }
                        else
                        {
                            if (!grid[i, k-1].isParked)
                            {
                                // The merged flag allows only one merge per tile per move, so [2,
                                // 2, 4] gives 4 and 4 rather than 8.
                                if (grid[i, k-1].nominal != grid[i, k].nominal || grid[i, k-1].merged) {
                                    break;
                                }
                                if (grid[i, k-1].nominal == grid[i, k].nominal && grid[i, k-1].merged == false) {
                                 
                                    moving = true;
                                    // The value doubles and the new value is scored, so two 8s
                                    // give a 16 and 16 points.
                                    grid[i, k-1].nominal *= 2;
                                    gameManager.gameState.AddScore(grid[i, k-1].nominal);
                                    grid[i, k-1].merged = true;
                                    ChangeSpriteForced(i, k-1, grid[i, k-1].nominal);
                                    grid[i, k].destroy = true;

                                    // The consumed tile is drawn behind the others while it slides
                                    // under its partner.
                                    PutOnDestroyLvl(i, k);

                                    // moveToPos records the partner's cell for the particle
                                    // effect.
                                    grid[i,k].moveToPos = grid[i,k-1].gridPos;
                                    grid[i, k].moveTo = elementPos[grid[i, k-1].gridPos];
                                    break;
                                }
                            }
                        }
                        k--;
                    }
                }
	        }  
        } 
    }

    //////////////
    //MOVE RIGHT//
    //////////////

    public void MoveRight() {
        // Mirror of MoveLeft: columns are scanned from right to left and each tile walks right
        // through k + 1.
        dir = 1;

        for (int i=0; i<size; i++) {
		    for (int j = size-1; j >= 0; j--) {
                //RightCondition
                if (!grid[i, j].isParked && !grid[i, j].destroy) {
                    k = j;
                    while (k < size) {
                        if (k+1 >= size) {
                            break;
                        }
                        if (grid[i, k + 1].destroy || grid[i, k + 1].isParked) {

                            Tile tmp = grid[i, k+1];
                            grid[i, k + 1] = grid[i, k];
                            grid[i, k + 1].gridPos = GetPos(i, k + 1);
                            grid[i, k+1].moveToPos = grid[i, k+1].gridPos;
                            grid[i, k + 1].moveTo = elementPos[grid[i, k+1].gridPos];
                            grid[i, k] = tmp;
                            grid[i, k].gridPos = GetPos(i, k);

                            moving = true;
                        }
                        else
                        {
                            if (!grid[i, k + 1].isParked)
                            {
                                if (grid[i, k + 1].nominal != grid[i, k].nominal || grid[i, k + 1].merged) {
                                    break;
                                }
                                if (grid[i, k + 1].nominal == grid[i, k].nominal && grid[i, k + 1].merged == false) {
                                 
                                    moving = true;
                                    grid[i, k + 1].nominal *= 2;
                                    gameManager.gameState.AddScore(grid[i, k + 1].nominal);
                                    grid[i, k + 1].merged = true;
                                    ChangeSpriteForced(i, k+1, grid[i, k + 1].nominal);
                                    grid[i, k].destroy = true;

                                    PutOnDestroyLvl(i, k);

                                    grid[i,k].moveToPos = grid[i,k+1].gridPos;
                                    grid[i, k].moveTo = elementPos[grid[i, k+1].gridPos];
                                    break;
                                }
                            }
                        }
                        k++;
                    }
                }
            }
	    }  
    }

    ////////////
    //MOVE TOP//
    ////////////

    public void MoveUp() {
        // Same rules along columns: here i is the column and j the row, so grid[j, i] walks up
        // toward row 0, with rows scanned from the top down.
        dir = 2;

        for (int i = 0; i < size; i++) {
		    for (int j = 0; j < size; j++) {
                //UpCondition
                if (!grid[j, i].isParked && !grid[j, i].destroy) {
                    k = j;
                    while (k >= 0) {
                        if (k-1 < 0) {
                            break;
                        }
                        if (grid[k-1, i].destroy || grid[k-1, i].isParked) {

                            Tile tmp = grid[k-1, i];
                            grid[k-1, i] = grid[k, i];
                            grid[k-1, i].gridPos = GetPos(k-1, i);
                            grid[k-1, i].moveToPos = grid[k-1, i].gridPos;
                            grid[k-1, i].moveTo = elementPos[grid[k-1, i].gridPos];
                            grid[k, i] = tmp;
                            grid[k, i].gridPos = GetPos(k, i);

                            moving = true;
                        }
                        else
                        {
                            if (!grid[k-1, i].isParked)
                            {
                                if (grid[k-1, i].nominal != grid[k, i].nominal || grid[k-1, i].merged) {
                                    break;
                                }
                                if (grid[k - 1, i].nominal == grid[k, i].nominal && grid[k - 1, i].merged == false) {
                                 
                                    moving = true;
                                    grid[k - 1, i].nominal *= 2;
                                    gameManager.gameState.AddScore(grid[k - 1, i].nominal);
                                    grid[k - 1, i].merged = true;
                                    ChangeSpriteForced(k - 1, i, grid[k - 1, i].nominal);
                                    grid[k, i].destroy = true;

                                    PutOnDestroyLvl(k, i);

                                    grid[k,i].moveToPos = grid[k-1,i].gridPos;
                                    grid[k, i].moveTo = elementPos[grid[k - 1, i].gridPos];
                                    break;
                                }
                            }
                        }
                        k--;
                    }
                }
            }
        }
    }

    ///////////////
    //MOVE BOTTOM//
    ///////////////

    public void MoveBottom() {
        // Same rules along columns toward the last row, with rows scanned from the bottom up so
        // the lowest tiles settle first.
        dir = 3;
        for (int i = 0; i < size; i++) {
		    for (int j = size-1; j >= 0; j--) {
                //BottomCondition
                if (!grid[j, i].isParked && !grid[j, i].destroy) {
                    k = j;
                    while (k < size) {
                        if (k+1 >= size) {
                            break;
                        }
                        if (grid[k+1,i].destroy || grid[k+1,i].isParked) {

                            Tile tmp = grid[k+1,i];
                            grid[k+1, i] = grid[k, i];
                            grid[k+1, i].gridPos = GetPos(k+1, i);
                            grid[k+1,i].moveToPos = grid[k+1,i].gridPos;
                            grid[k + 1, i].moveTo = elementPos[grid[k+1, i].gridPos];
                            grid[k, i] = tmp;
                            grid[k, i].gridPos = GetPos(k, i);

                            moving = true;
                        }
                        else
                        {
                            if (!grid[k+1, i].isParked)
                            {
                                if (grid[k+1, i].nominal != grid[k, i].nominal || grid[k+1, i].merged)
                                {
                                    break;
                                }
                                if (grid[k+1, i].nominal == grid[k, i].nominal && grid[k+1, i].merged == false)
                                {
                                 
                                    moving = true;
                                    grid[k + 1, i].nominal *= 2;
                                    gameManager.gameState.AddScore(grid[k + 1, i].nominal);
                                    grid[k + 1, i].merged = true;
                                    ChangeSpriteForced(k + 1, i, grid[k + 1, i].nominal);
                                    grid[k,i].destroy = true;

                                    PutOnDestroyLvl(k, i);

                                    grid[k,i].moveToPos = grid[k+1,i].gridPos;
                                    grid[k, i].moveTo = elementPos[grid[k+1, i].gridPos];
                                    break;
                                }
                            }
                        }
                        k++;
                    }
                }
            }
	    }  
    }

    /// <summary>
    /// Applies the move methods' neighbour tests without changing the board and returns true at the
    /// first tile that could slide or merge. The first pair of loops checks left and up, the second
    /// checks right and down. GameManager ends the game when this returns false.
    /// </summary>
    public bool FindSolutions() {
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                // find horizontal solution
                if (!grid[i, j].isParked && !grid[i, j].destroy)
                {
                    k = j;
                    while (k >= 0)
                    {
                        if (k-1 < 0) {
                            break;
                        }
                        // An empty or destroy neighbour means the tile could slide.
                        if (grid[i, k-1].destroy || grid[i, k-1].isParked)
                        {
                            return true;
                        }
                        else
                        {
                            if (!grid[i, k - 1].isParked)
                            {
                                // A different neighbour value ends this tile's scan, and an equal
                                // unmerged neighbour means a merge is possible.
                                if (grid[i, k - 1].nominal != grid[i, k].nominal)
                                {
                                    break;
                                }
                                else if (grid[i, k - 1].nominal == grid[i, k].nominal && grid[i, k - 1].merged == false)
                                {
                                    return true;
                                }
                            }
                        }
                        k--;
                    }
                }

                // find vertical solution
                if (!grid[j, i].isParked && !grid[j, i].destroy)
                {
                    k = j;
                    while (k >= 0)
                    {
                        if (k-1 < 0) {
                            break;
                        }
                        if (grid[k - 1, i].destroy || grid[k - 1, i].isParked)
                        {
                            return true;
                        }
                        else
                        {
                            if (!grid[k - 1, i].isParked)
                            {
                                if (grid[k - 1, i].nominal != grid[k, i].nominal)
                                {
                                    break;
                                }
                                else if (grid[k - 1, i].nominal == grid[k, i].nominal && grid[k - 1, i].merged == false)
                                {
                                    return true;
                                }
                            }
                        }
                        k--;
                    }
                }
            }
        }

        for (int i = 0; i < size; i++)
        {
            for (int j = size-1; j >= 0; j--)
            {
                // find horizontal solution
                if (!grid[i, j].isParked && !grid[i, j].destroy)
                {
                    k = j;
                    while (k < size)
                    {
                        if (k+1 >= size) {
                            break;
                        }
                        if (grid[i, k + 1].destroy || grid[i, k + 1].isParked)
                        {  
                            return true;
                        }
                        else
                        {
                            if (!grid[i, k + 1].isParked)
                            {
                                if (grid[i, k + 1].nominal != grid[i, k].nominal)
                                {
                                    break;
                                }
                                else if (grid[i, k + 1].nominal == grid[i, k].nominal && grid[i, k + 1].merged == false)
                                {
                                    return true;
                                }
                            }
                        }
                        k++;
                    }
                }

                // find vertical solution
                if (!grid[j, i].isParked && !grid[j, i].destroy) {
                    k = j;
                    while (k < size)
                    {
                        if (k+1 >= size) {
                            break;
                        }
                        if (grid[k + 1, i].destroy || grid[k + 1, i].isParked)
                        {
                            return true;
                        }
                        else
                        {
                            if (!grid[k + 1, i].isParked)
                            {
                                if (grid[k + 1, i].nominal != grid[k, i].nominal)
                                {
                                    break;
                                }
                                else if (grid[k + 1, i].nominal == grid[k, i].nominal && grid[k + 1, i].merged == false)
                                {
                                    return true;
                                }
                            }
                        }
                        k++;
                    }
                }
            }
        } 
       
        return false;
    }

    public void ChangeSpriteForced(int i, int j, int nom)
    {
        // Every value shown is reported to GameManager first.
        gameManager.ReportIcon(nom);

        // A value above 8192 ends the game instead of setting a sprite.
        if (nom > 8192)
        {
            gameManager.gameOver = true;
            gameManager.gameState.GameOver();
        }
        else
        {
            // For example, 64 maps to sprite index 5.
            grid[i, j].spriteRenderer.sprite = gameManager.elementsSprites[ReturnIndex(nom)];
        }
    }

    public void PutOnDestroyLvl(int i, int j)
    {
        // Order -1 draws the consumed tile behind the others, and PullFromDestroyLvl restores it
        // when Add reuses the object.
        grid[i, j].spriteRenderer.sortingOrder = -1;
    }

    public void PullFromDestroyLvl(int i, int j)
    {
        grid[i, j].spriteRenderer.sortingOrder = initSort;
    }

    /// <summary>
    /// Maps the powers of two from 2 to 8192 onto 0 to 12, one less than their base-2 logarithm,
    /// and any other value gives 0.
    /// </summary>
    private int ReturnIndex(int nom)
    {
        switch (nom)
        {
            case 2:
                return 0;
            case 4:
                return 1;
            case 8:
                return 2;
            case 16:
                return 3;
            case 32:
                return 4;
            case 64:
                return 5;
            case 128:
                return 6;
            case 256:
                return 7;
            case 512:
                return 8;
            case 1024:
                return 9;
            case 2048:
                return 10;
            case 4096:
                return 11;
            case 8192:
                return 12;
        }

        return 0;
    }
}
