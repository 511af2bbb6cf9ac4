/*
 * Generates a grid maze of row by column cells; cell [i, j] sits i steps along world x and j steps
 * along world z, each step being wallLength. SetupMaze runs the stages in a fixed order: it builds
 * each cell with four walls and a floor, drops the duplicate wall that each pair of neighbours
 * shares, carves passages by a random walk that destroys walls, then lays a ground plane. The walk
 * reads and moves the shared currentRow and currentColumn fields, so it starts from whatever cell
 * they hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class Maze : MonoBehaviour
{
    public static Maze instance;
    [SerializeField] public float wallLength = 1.0f;
    [SerializeField] public int row;
    [SerializeField] public int column;
    [SerializeField] public MazeCell current;
    public int currentRow;
    public int currentColumn;

    [SerializeField] public GameObject wall;
    [SerializeField] public GameObject floor;
    /// <summary>
    /// Despite its name, this holds every MazeCell in creation order.
    /// </summary>
    [SerializeField] public List<MazeCell> walls = new List<MazeCell>();
    [SerializeField] public Stack<MazeCell> visitedCell = new Stack<MazeCell>();
    [SerializeField] public MazeCell[,] maze_;

    [SerializeField] public GameObject Camera;
    [SerializeField] public GameObject MinimapCamera;

    [SerializeField] public GameObject GroundPlane;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        
    }
    public void SetupMaze() {   //a generation of new maze

        maze_ = new MazeCell[row, column];
        
        CreateCells();
        // This must run before carving, because carving only destroys Right and Top walls.
        DestroyDuplicatedWalls();
        FindPath(); //Generating path.
        BackTrack(); //Back track

        CreatePlane();     
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void CreatePlane() {
        // Centres the plane under the grid. With row 10, column 8 and wallLength 1, it sits 5
        // along x and 4 along z from this transform.
        Vector3 groundPlanePos = new Vector3(transform.position.x + (wallLength / 2) * row, -0.5f, transform.position.z + (wallLength / 2) * column) ;
        GameObject planeObj = Instantiate(GroundPlane, groundPlanePos, Quaternion.identity);
        planeObj.transform.localScale = new Vector3(((row + 10) * wallLength), 0.07f, ((column + 10) * wallLength));
    }
    private void CreateCells()
    {
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {
                // Bottom lies on the cell's lower z edge and Top one wallLength higher. Right and
                // Left sit half a wallLength to either side in x, turned 90 degrees, and the floor
                // lies half a wallLength down. Walls on the grid's outer boundary are tagged Edge.
                maze_[i, j] = new MazeCell();
                maze_[i, j].x = i;
                maze_[i, j].y = j;

                //Create Bottom
                maze_[i, j].Bottom = Instantiate(wall, transform.position + new Vector3(i, 0, j) * wallLength, Quaternion.identity);
                maze_[i, j].Bottom.name = "Top " + i + "," + j;
                maze_[i, j].Bottom.transform.SetParent(transform);
                if (j == 0)
                {
                    maze_[i, j].Bottom.tag = "Edge";
                }

                //Create Top
                maze_[i, j].Top = Instantiate(wall, transform.position + new Vector3(i, 0, j) * wallLength + new Vector3(0, 0, wallLength), Quaternion.identity);
                maze_[i, j].Top.name = "Bottom " + i + "," + j;
                maze_[i, j].Top.transform.SetParent(transform);

                if (j == column - 1)
                {
                    maze_[i, j].Top.tag = "Edge";
                }

                //Create Right
                maze_[i, j].Right = Instantiate(wall, transform.position + new Vector3(i, 0, j)  * wallLength + new Vector3(wallLength / 2, 0, wallLength / 2), Quaternion.Euler(0, 90, 0));
                maze_[i, j].Right.name = "Right " + i + "," + j;
                maze_[i, j].Right.transform.SetParent(transform);
                if (i == row - 1)
                {
                    maze_[i, j].Right.tag = "Edge";
                }

                //Create Left
                maze_[i, j].Left = Instantiate(wall, transform.position + new Vector3(i, 0, j) * wallLength + new Vector3(-wallLength / 2, 0, wallLength / 2), Quaternion.Euler(0, 90, 0));
                maze_[i, j].Left.name = "Left " + i + "," + j;
                maze_[i, j].Left.transform.SetParent(transform);

                if(i == 0)
                {
                    maze_[i, j].Left.tag = "Edge";
                }

                //Create Floor
                maze_[i, j].Floor = Instantiate(floor, transform.position + new Vector3(i, 0, j) * wallLength + new Vector3(0, -wallLength / 2, wallLength / 2), Quaternion.Euler(90, 0, 0));
                maze_[i, j].Floor.name = "Floor " + i + "," + j;
                maze_[i, j].Floor.transform.SetParent(transform);
                maze_[i,j].Floor.tag = "Floor";
                walls.Add(maze_[i, j]);
            }
        }
    }
    /// <summary>
    /// Pops every entered cell in turn, clearing its IsVisited, and reruns FindPath each time.
    /// currentRow and currentColumn are not moved to the popped cell, so the walk resumes from
    /// where it stopped. It continues only while that position has an unvisited neighbour.
    /// </summary>
    private void BackTrack()
    {
        while (visitedCell.Count > 0)
        {
            visitedCell.Pop().IsVisited = false;        // remove all the path visited.
            FindPath();
        }
    }
    /// <summary>
    /// Marks the current cell visited, picks a random direction, and steps into that neighbour only
    /// if it is inside the grid and unvisited. Each step destroys the wall in between and pushes
    /// the new cell. A blocked pick loops and draws again, until RouteAvailable finds no unvisited
    /// neighbour.
    /// </summary>
    void FindPath()
    {
        while (RouteAvailable(currentRow, currentColumn) == true)// find all the path before exhausted.
        {
            if (currentColumn >= 0 && currentColumn < column && currentRow >= 0 && currentRow < row)
            {
                // Integer Range excludes its upper bound, so this yields 1 to 4.
                int randomDir = UnityEngine.Random.Range(1, 5);
                
                current = maze_[currentRow, currentColumn];
                maze_[currentRow, currentColumn].IsVisited = true;
   
                /* If randomDir is equal to 1, then move up*/
                if (randomDir == 1 && currentRow + 1 < row && maze_[currentRow + 1, currentColumn].IsVisited == false)// Direction up
                {
                    maze_[currentRow + 1, currentColumn].IsVisited = true;
                    current = maze_[currentRow + 1, currentColumn];
                    visitedCell.Push(current);
                    // Moving to row + 1 opens this cell's Right wall, which sits on the shared x
                    // boundary. The down and left cases open the neighbour's Right or Top instead,
                    // because each shared wall now survives only as the lower-index cell's Right
                    // or Top.
                    Destroy(maze_[currentRow, currentColumn].Right);
                    currentRow += 1;
                }
                /* If randomDir is equal to 2, then move right*/
                else if (randomDir == 2 && currentColumn + 1 < column && maze_[currentRow, currentColumn + 1].IsVisited == false) // Direction Right
                {
                    maze_[currentRow, currentColumn + 1].IsVisited = true;
                    current = maze_[currentRow, currentColumn + 1];
                    visitedCell.Push(current);
                    Destroy(maze_[currentRow, currentColumn].Top);
                    currentColumn += 1;
                }
                /* If randomDir is equal to 3, then move down*/
                else if (randomDir == 3 && currentRow > 0 && maze_[currentRow - 1, currentColumn].IsVisited == false)  // Direction Down
                {
                    maze_[currentRow - 1, currentColumn].IsVisited = true;
                    current = maze_[currentRow - 1, currentColumn];
                    visitedCell.Push(current);
                    Destroy(maze_[currentRow - 1, currentColumn].Right);
                    currentRow -= 1;
                }
                /* If randomDir is equal to 4, then move left*/
                else if (randomDir == 4 && currentColumn > 0 && maze_[currentRow, currentColumn - 1].IsVisited == false) // Direction Left
                {
                    maze_[currentRow, currentColumn - 1].IsVisited = true;
                    current = maze_[currentRow, currentColumn - 1];
                    visitedCell.Push(current);
                    Destroy(maze_[currentRow, currentColumn - 1].Top);
                    currentColumn -= 1;
                }


            }
        }
    }
    /// <summary>
    /// Counts the unvisited neighbours among the four that lie inside the grid; the cell's own flag
    /// is not checked. At corner (0, 0), for example, only [1, 0] and [0, 1] are tested.
    /// </summary>
    bool RouteAvailable(int _row, int _column)
    {
        int counter = 0;
        if(_row > 0 && maze_[_row - 1, _column].IsVisited == false)
        {
            counter++;
        }
        if (_row < row - 1 && maze_[_row + 1, _column].IsVisited == false)
        {
            counter++;
        }
        if (_column > 0 && maze_[_row, _column - 1].IsVisited == false)
        {
            counter++;
        }
        if (_column < column - 1 && maze_[_row, _column + 1].IsVisited == false)
        {
            counter++;
        }
        return counter > 0;
    }

    /// <summary>
    /// A cell's Left overlaps the Right of the cell at x - 1, and its Bottom overlaps the Top of
    /// the cell at y - 1. Both are destroyed for every cell past the first row or column, leaving
    /// one wall per shared edge.
    /// </summary>
    private void DestroyDuplicatedWalls()
    {
        for (int i = 0; i < walls.Count; i++)
        {
            if (walls[i].x > 0)
            {
                Destroy(walls[i].Left);
            }

            if (walls[i].y > 0)
            {
                Destroy(walls[i].Bottom);
            }
        }
    }
}

/// <summary>
/// x is the row index and y the column index, and the wall and floor fields point at the spawned
/// objects. After Destroy, Unity makes those references compare equal to null.
/// </summary>
[Serializable]
public class MazeCell
{
    public int x;
    public int y;
    public bool IsVisited = false;
    public bool[] dir = new bool[4] { true, true, true, true };
    public GameObject Top;
    public GameObject Right;
    public GameObject Bottom;
    public GameObject Left;
    public GameObject Floor;
    public bool IsPassed = false;
}
