/*
 * Ways to show the order book's algo tree: the whole tree, or only its root and leaf nodes.
 */
namespace briribex.shell.orderbook
{
	internal enum AlgoTreeDisplayMode
	{
		FullTree,
		RootAndLeafNodes
	}
}
