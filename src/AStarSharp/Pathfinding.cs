using System;
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using SFML.System;

namespace AStarSharp
{
    /// <summary>
    /// A grid cell for A*. Nodes persist across searches, so Cost and DistanceToTarget keep the
    /// values from the last search.
    /// </summary>
    public class Node
    {
        public Node Parent;
        public Vector2f Position;

        public static int NODE_SIZE = 64;

        public float DistanceToTarget = -1;
        public float Cost = 1;
        public float Weight;
        public float F
        {
            get
            {
                if (DistanceToTarget != -1 && Cost != -1)
                    return DistanceToTarget + Cost;
                else
                    return -1;
            }
        }
        public bool Walkable;

        /// <summary>
        /// Position is the top-left corner, so Center is offset by half a node, e.g. (64, 0) gives
        /// (96, 32).
        /// </summary>
        public Vector2f Center { get { return new Vector2f(Position.X + NODE_SIZE / 2, Position.Y + NODE_SIZE / 2); } }

        public Node(Vector2f pos, bool walkable, float weight = 1)
        {
            Parent = null;
            Position = pos;
            Weight = weight;
            Walkable = walkable;
        }
    }

    public class AStar
    {
        public Node[,] grid;
        private int gridRows; // Number of rows in the grid.
        private int gridCols; // Number of columns in the grid.

        public AStar(int[,] map)
        {
            // Initialize the grid based on dimensions.
            gridRows = map.GetLength(0);
            gridCols = map.GetLength(1);
            grid = new Node[gridRows, gridCols];

            // Fill the grid with Node instances.
            for (int i = 0; i < gridRows; i++)
            {
                for (int j = 0; j < gridCols; j++)
                {
                    // Only 0 is walkable; any other value blocks the cell.
                    var walkable = map[i, j] == 0;
                    Vector2f pos = new Vector2f(j * Node.NODE_SIZE, i * Node.NODE_SIZE);
                    grid[i, j] = new Node(pos, walkable, 1);
                }
            }
        }

        // Method to find the path between start and end points.
        public Stack<Node> FindPath(Vector2f start, Vector2f end)
        {
            int startX = (int)(start.X / Node.NODE_SIZE);
            int startY = (int)(start.Y / Node.NODE_SIZE);

            int endX = (int)(end.X / Node.NODE_SIZE);
            int endY = (int)(end.Y / Node.NODE_SIZE);

            // Indexed [row, column]; points outside the map or at negative coordinates throw here.
            Node startNode = grid[startY, startX];
            Node endNode = grid[endY, endX];

            Stack<Node> path = new Stack<Node>(); // Stack to construct the path.
            PriorityQueue<Node, float> frontier = new PriorityQueue<Node, float>(); // Priority queue to store the nodes to be processed.
            HashSet<Node> visited = new HashSet<Node>(); // Set to store the visited nodes.
            Dictionary<Node, Node> cameFrom = new Dictionary<Node, Node>(); // Dictionary to store the path.
            Dictionary<Node, float> costs = new Dictionary<Node, float>(); // Dictionary to store the cost of each node.

            Node curr = startNode;
            frontier.Enqueue(startNode, startNode.F); // Enqueue the start node.
            costs[startNode] = startNode.Cost; // Set the cost of the start node.

            while (frontier.Count != 0 && !visited.Contains(endNode))
            {
                curr = frontier.Dequeue(); 
                visited.Add(curr);

                foreach (var next in GetAdjacentNodes(curr))
                {
                    if (!visited.Contains(next) && next.Walkable)
                    {
                        // Every step costs the target's Weight of 1, including diagonal ones, so
                        // the heuristic counts the steps left in cells, the larger of the two axes.
                        // A Manhattan share kept under one step picks straight lines among paths
                        // of equal length.
                        float newCost = costs[curr] + (next.Weight); // Calculate the new cost of the node.
                        if (!costs.ContainsKey(next) || newCost < costs[next])
                        {
                            cameFrom[next] = curr;
                            float dx = Math.Abs(next.Position.X - endNode.Position.X) / Node.NODE_SIZE;
                            float dy = Math.Abs(next.Position.Y - endNode.Position.Y) / Node.NODE_SIZE;
                            next.DistanceToTarget = Math.Max(dx, dy) + (dx + dy) / (gridRows + gridCols);
                            next.Cost = newCost;
                            costs[next] = newCost;
                            // Entries go in again rather than updated, so a node may be dequeued
                            // more than once; visited limits expansion.
                            frontier.Enqueue(next, next.F); // Push the next node to the priority queue.
                        }
                    }
                }
            }

            // Returns null when the goal cannot be reached, including when it is blocked.
            if (!visited.Contains(endNode))
                return null; // Return null if the end node is not visited.

            Node node = endNode;
            // The path leaves out the start node and pops in order from the first step to the
            // goal. If start equals the end, it is empty.
            while (node != startNode && node != null)
            {
                path.Push(node);
                node = cameFrom[node]; // Backtrack to find the path.
            }

            return path;
        }

        private List<Node> GetAdjacentNodes(Node node)
        {
            List<Node> adjacentNodes = new List<Node>();
            int row = (int)(node.Position.Y / Node.NODE_SIZE);
            int column = (int)(node.Position.X / Node.NODE_SIZE);

            if (row > 0 && grid[row - 1, column].Walkable) adjacentNodes.Add(grid[row - 1, column]);
            if (column > 0 && grid[row, column - 1].Walkable) adjacentNodes.Add(grid[row, column - 1]);
            if (column < gridCols - 1 && grid[row, column + 1].Walkable) adjacentNodes.Add(grid[row, column + 1]);
            if (row < gridRows - 1 && grid[row + 1, column].Walkable) adjacentNodes.Add(grid[row + 1, column]);

            // Diagonal moves need both side neighbours open, so paths never cut corners.
            if (row > 0 && column > 0 && grid[row - 1, column - 1].Walkable && grid[row, column - 1].Walkable && grid[row - 1, column].Walkable) adjacentNodes.Add(grid[row - 1, column - 1]);
            if (row > 0 && column < gridCols - 1 && grid[row - 1, column + 1].Walkable && grid[row, column + 1].Walkable && grid[row - 1, column].Walkable) adjacentNodes.Add(grid[row - 1, column + 1]);
            if (row < gridRows - 1 && column > 0 && grid[row + 1, column - 1].Walkable && grid[row, column - 1].Walkable && grid[row + 1, column].Walkable) adjacentNodes.Add(grid[row + 1, column - 1]);
            if (row < gridRows - 1 && column < gridCols - 1 && grid[row + 1, column + 1].Walkable && grid[row, column + 1].Walkable && grid[row + 1, column].Walkable) adjacentNodes.Add(grid[row + 1, column + 1]);

            return adjacentNodes;
        }

        // Method to draw the entire grid.
        public void DrawGrid(RenderWindow window)
        {
            RectangleShape shape = new RectangleShape(new Vector2f(Node.NODE_SIZE, Node.NODE_SIZE));
            shape.FillColor = Color.Black;

            for(int i = 0; i < gridRows; i++)
            {
                for(int j = 0; j < gridCols; j++)
                {
                    Node currentNode = grid[i, j];
                    if(!currentNode.Walkable)
                    {
                        RectangleShape wallShape = new RectangleShape(shape);
                        wallShape.Origin = new Vector2f(wallShape.Size.X / 2, wallShape.Size.Y / 2);
                        // Position is drawn as the centre here while nodes treat it as a corner,
                        // so the squares show shifted by half a cell.
                        wallShape.Position = currentNode.Position;
                        window.Draw(wallShape);
                    }
                }
            }

        }

        // Method to draw the path through the grid.
        public void DrawPath(RenderWindow window, Stack<Node> path)
        {
            if (path == null)
                return;

            RectangleShape nodeShape = new RectangleShape(new Vector2f(Node.NODE_SIZE, Node.NODE_SIZE));
            nodeShape.FillColor = Color.Blue;
            nodeShape.Origin = new Vector2f(nodeShape.Size.X / 2, nodeShape.Size.Y / 2);
            foreach (var node in path)
            {
                nodeShape.Position = node.Position;
                window.Draw(nodeShape);
            }
        }
    }
}
