// Stand-in for the outside CharacterController2D package: moves its object's box against the
// enabled solid boxes, one axis at a time, and reports the triggers it enters and leaves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	public bool isGrounded;
	public Vector3 velocity;
	public event Action<RaycastHit2D> onControllerCollidedEvent;
	public event Action<Collider2D> onTriggerEnterEvent;
	public event Action<Collider2D> onTriggerExitEvent;
	private List<Collider2D> _triggers = new List<Collider2D>();

	/// <summary>Grounded when a downward move is stopped; velocity is the distance moved over deltaTime.</summary>
	public void move(Vector3 deltaMovement)
	{
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		Vector3 start = transform.position;
		isGrounded = false;
		for (int axis = 0; axis < 2; axis++)
		{
			float delta = axis == 0 ? deltaMovement.x : deltaMovement.y;
			transform.position += axis == 0 ? new Vector3(delta, 0, 0) : new Vector3(0, delta, 0);
			foreach (BoxCollider2D solid in BoxCollider2D.Enabled(false))
			{
				// Checked box by box: stopping at one box may already clear the next.
				if (solid == box || !solid.Overlaps(box)) continue;
				float half = (axis == 0 ? box.size.x : box.size.y) / 2;
				float stop = delta > 0 ? solid.Min(axis) - half : solid.Max(axis) + half;
				Vector3 p = transform.position;
				transform.position = axis == 0 ? new Vector3(stop, p.y, p.z) : new Vector3(p.x, stop, p.z);
				isGrounded |= axis == 1 && delta < 0;
				onControllerCollidedEvent?.Invoke(new RaycastHit2D { collider = solid });
			}
		}
		velocity = (transform.position - start) / Time.deltaTime;

		List<Collider2D> now = BoxCollider2D.Enabled(true).Where(t => t.Overlaps(box)).ToList<Collider2D>();
		foreach (Collider2D left in _triggers.Except(now).ToArray())
			onTriggerExitEvent?.Invoke(left);
		foreach (Collider2D entered in now.Except(_triggers).ToArray())
		{
			entered.gameObject.SendMessage("OnTriggerEnter2D", box);
			onTriggerEnterEvent?.Invoke(entered);
		}
		_triggers = now;
	}
}
