/*
 * Builds a custom maze and checks that its carved passages join every cell and that exactly the
 * outer walls are tagged Edge. Reachable runs a breadth-first walk from cell 0,0 and crosses a
 * wall only where it is null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MazeTests
{
    static bool Open(GameObject wall) => wall == null;

    /// <summary>Counts the cells reached from the first through the passages that the walk opened.</summary>
    static int Reachable(Maze maze)
    {
        MazeCell[,] cells = maze.maze_;
        HashSet<MazeCell> seen = new HashSet<MazeCell> { cells[0, 0] };
        Queue<MazeCell> queue = new Queue<MazeCell>(seen);
        while (queue.Count > 0)
        {
            MazeCell c = queue.Dequeue();
            List<MazeCell> next = new List<MazeCell>();
            // Each passage is tested through one shared wall, the Right or Top of the
            // lower-indexed cell, so Left and Bottom are never read here. x is bounded by row and
            // y by column.
            if (c.x + 1 < maze.row && Open(c.Right)) next.Add(cells[c.x + 1, c.y]);
            if (c.y + 1 < maze.column && Open(c.Top)) next.Add(cells[c.x, c.y + 1]);
            if (c.x > 0 && Open(cells[c.x - 1, c.y].Right)) next.Add(cells[c.x - 1, c.y]);
            if (c.y > 0 && Open(cells[c.x, c.y - 1].Top)) next.Add(cells[c.x, c.y - 1]);
            // seen.Add returns false for cells already visited, so each cell is queued only once.
            foreach (MazeCell n in next.Where(seen.Add))
            {
                queue.Enqueue(n);
            }
        }
        return seen.Count;
    }

    [Fact]
    public void SetupMaze_MakesEveryCellReachableWithOnlyBorderWallsTaggedEdge()
    {
        (int rows, int columns) = (7, 12);
        using Game game = new Game();
        game.PlayCustom(rows, columns, 1);
        Maze maze = GameManager.instance.maze;

        Assert.Equal(rows * columns, maze.walls.Count);
        Assert.Equal(rows * columns, Reachable(maze));
        foreach (MazeCell c in maze.walls)
        {
            Assert.Equal(c.y == 0, c.Bottom != null && c.Bottom.tag == "Edge");
            Assert.Equal(c.y == columns - 1, c.Top.tag == "Edge");
            Assert.Equal(c.x == rows - 1, c.Right != null && c.Right.tag == "Edge");
            Assert.Equal(c.x == 0, c.Left != null && c.Left.tag == "Edge");
        }
        // Each border side adds one Edge per cell, and corners add two. For 7 rows and 12 columns
        // that gives 2 × (7 + 12) = 38.
        Assert.Equal(2 * (rows + columns), Engine.SceneObjects.Count(g => g.tag == "Edge"));
    }
}
