// Stands in for the A* library's local avoidance simulator (Pathfinding.RVO.Simulator): the agents
// and obstacles of one simulation and the neighbour queries the agents run.
using System.Collections.Generic;

namespace Pathfinding.RVO
{
    public class Simulator
    {
        /// <summary>Length of one simulation step in seconds.</summary>
        public float deltaTime;

        public readonly List<Agent> agents = new List<Agent>();

        public readonly List<ObstacleVertex> obstacles = new List<ObstacleVertex>();

        private readonly RVOQuadtree quadtree;

        public Simulator()
        {
            quadtree = new RVOQuadtree(this);
        }

        public RVOQuadtree Quadtree
        {
            get { return quadtree; }
        }
    }

    /// <summary>
    /// Neighbour queries over the simulator's agents and obstacles (a plain scan of both lists).
    /// </summary>
    public class RVOQuadtree
    {
        private readonly Simulator simulator;

        public RVOQuadtree(Simulator simulator)
        {
            this.simulator = simulator;
        }

        /// <summary>
        /// Hands the agent every other agent within sqrt(rangeSq) on the XZ plane.
        /// </summary>
        public void GetAgentNeighbours(Agent agent, float rangeSq)
        {
            foreach (Agent other in simulator.agents)
            {
                if (other == agent)
                {
                    continue;
                }
                float dx = other.SimulationPosition.x - agent.SimulationPosition.x;
                float dz = other.SimulationPosition.z - agent.SimulationPosition.z;
                if (dx * dx + dz * dz < rangeSq)
                {
                    agent.InsertAgentNeighbour(other, rangeSq);
                }
            }
        }

        /// <summary>
        /// Hands the agent every obstacle vertex within sqrt(rangeSq) on the XZ plane.
        /// </summary>
        public void GetObstacleNeighbours(Agent agent, float rangeSq)
        {
            foreach (ObstacleVertex ob in simulator.obstacles)
            {
                float dx = ob.position.x - agent.SimulationPosition.x;
                float dz = ob.position.z - agent.SimulationPosition.z;
                if (dx * dx + dz * dz < rangeSq)
                {
                    agent.InsertObstacleNeighbour(ob, rangeSq);
                }
            }
        }
    }
}
