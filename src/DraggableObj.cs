/*
 * Adds no members; behaves exactly as the UIDragDropItem it extends.
 */
using UnityEngine;

public class DraggableObj : UIDragDropItem {
}
