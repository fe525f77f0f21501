/*
 * Opens the doorSide door of the NodeManager node named by node, if that node is found. UpdateNode
 * sets the name from nodes at nodesIndex and leaves it unchanged when the list is empty or the
 * index is too large.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockDoor : MonoBehaviour
{
    public Node.DoorSide doorSide;

    public int nodesIndex;
    public string node = string.Empty;
    public List<string> nodes = new List<string>();

    public void Unlock()
    {
        Node current = NodeManager.Instance.GetNode(node);

        if (current != null)
        {
            NodeManager.Instance.OpenDoor(current, doorSide);
        }
    }

    public void UpdateNode()
    {
        if (nodes.Count == 0) return;
        if (nodesIndex >= nodes.Count) return;
        node = nodes[nodesIndex];
    }
}
