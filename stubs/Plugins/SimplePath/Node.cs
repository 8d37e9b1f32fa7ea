// Stand-in for SimplePath's (SimpleAI) planner node, SimpleAI.Planning.Node: the element type of a solved
// path in the project's SimpleAI/Navigation/IPathRequestQuery.cs. Nothing in the project reads its members.
namespace SimpleAI.Planning
{
	public class Node
	{
	}
}
