/*
 * Aims the launcher while the player drags. The cursor direction rotates a helper transform,
 * angles past a limit are rejected, and the visible pointer eases toward the last accepted angle.
 * A raycast along the pointer's up axis against the HIT layer draws the aim line, highlights the
 * brick it meets and stores the hit point in TargetPosition. When not dragging, the line is hidden
 * and the highlight is cleared. Two coroutines slide the pointer horizontally, either to the first
 * returned ball's x or to a random x, then raise BottomBound's return flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pointer : MonoBehaviour
{
	public static Pointer instance;
	public Transform PointerObj;
	public Transform DummyObj;
	public Quaternion lastRotation;
	public Vector2 TargetPosition;
	Quaternion LastAngleRotation;
	private LineRenderer lr;
	Brick LastBrick;
	public SpriteRenderer LineObj;
	float rotationSensibility = 0.3F;
	float rotationLimit = 0.67F;
	float moveToPointerVelocity = 10F;

	void Awake()
	{
		instance = this;
		lr = GetComponent<LineRenderer>();
		lr.enabled = true;
		lr.useWorldSpace = true;
	}

	// Use this for initialization
	void Start()
	{


	}

	// Update is called once per frame
	void Update()
	{

		if (DragHandler.instance.isDragging)
		{
			Vector2 cursorPos = Input.mousePosition;
			// The z passed in is the helper's depth from the camera, so the resulting world point
			// lies in the helper's plane.
			Vector3 pz = Camera.main.ScreenToWorldPoint(new Vector3(cursorPos.x, cursorPos.y, DummyObj.position.z - Camera.main.transform.position.z));

			// Atan2 measures from the +x axis, and 90 is subtracted so the up axis faces the
			// cursor. A cursor straight above gives 90 - 90 = 0.
			Vector3 rotationVector = new Vector3(
				DummyObj.rotation.eulerAngles.x,
				DummyObj.rotation.eulerAngles.y,
				Mathf.Atan2(pz.y - DummyObj.position.y, pz.x - DummyObj.position.x) * Mathf.Rad2Deg - 90);
			DummyObj.eulerAngles = rotationVector;

			// This tests the quaternion's z component, which is sin(angle/2) for a pure z
			// rotation, so 0.67 allows about ±84 degrees. Beyond that, the previous accepted
			// rotation is kept.
			if (DummyObj.rotation.z < rotationLimit)
			{
				if (DummyObj.rotation.z > -rotationLimit)
				{
					LastAngleRotation = DummyObj.rotation;
				}
			}

			// Moves a fraction deltaTime * 20 of the way each frame instead of snapping to the
			// target.
			PointerObj.rotation = Quaternion.Lerp(PointerObj.rotation, LastAngleRotation, Time.deltaTime * 20);
			lastRotation = PointerObj.rotation;

			OnDrawPhysicsLine();
		}
		else
		{

			if (!ShootHandler.instance.isShooting && !GameManager.instance.RushLazerRun)
			{
				PointerObj.rotation = new Quaternion(0, 0, 0, 0);
			}
			lr.enabled = false;
			if (LastBrick != null)
				LastBrick.IsShine = false;
		}

	}

	public IEnumerator MoveToBall(Ball ball)
	{
		// MoveTowards lands exactly on the target, so the float comparison ends the loop. The
		// speed is moveToPointerVelocity, 10 units per second.
		while (transform.position.x != BottomBound.instance.firstBallpositionXX)
		{
			Vector2 targetPosition = transform.position;
			targetPosition.x = BottomBound.instance.firstBallpositionXX;
			transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveToPointerVelocity * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		Character.instance.ShowBallSprite();
		BottomBound.instance.firstBallReturnedToPointer = true;
		BottomBound.instance.firstBallpositionToPointer = true;

		if (ball)
		{
			ball.DestroyBall();
		}
	}
	public IEnumerator BoomieMove()
	{

		float RandomValue = UnityEngine.Random.Range(-1.4f, 1.4f);
		while (transform.position.x != RandomValue)
		{
			Vector2 targetPosition = transform.position;
			targetPosition.x = RandomValue;
			transform.position = Vector2.MoveTowards(transform.position, targetPosition, moveToPointerVelocity * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		Character.instance.ShowBallSprite();
		BottomBound.instance.firstBallReturnedToPointer = true;
		BottomBound.instance.firstBallpositionToPointer = true;


		

	}

	void OnDrawPhysicsLine()
	{
		if (!GameManager.instance.RushLazerRun)
			lr.enabled = true;
		Vector3 startPos = PointerObj.position;
		Vector3 sp = PointerObj.TransformDirection(Vector3.up) * 10;
		Vector3 endPos = startPos + sp;
		Vector3 rayDirection = (endPos - startPos).normalized;

		// The mask 1 << layer limits the ray to the HIT layer. When nothing is hit, the line keeps
		// its previous points.
		RaycastHit2D hit = Physics2D.Raycast(startPos, rayDirection, Mathf.Infinity, 1 << LayerMask.NameToLayer("HIT"));

		if (hit.collider != null)
		{
			Brick brick = hit.collider.gameObject.GetComponent<Brick>();
			if (LastBrick != null)
			{
				LastBrick.IsShine = false;
			}
			if (brick != null)
			{
				LastBrick = brick;
				LastBrick.IsShine = true;
			}
			lr.SetWidth(0.12f, 0.12f);
			lr.SetVertexCount(2);
			lr.SetPosition(0, PointerObj.position);
			lr.SetPosition(1, hit.point);
			TargetPosition = hit.point;
		}
	}

	void Strech(GameObject _sprite, Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
	{
		//New position relative to the sprite pivot
		Vector3 _centerPos = (_initialPosition + _finalPosition) / 2f; //Half path
		_sprite.transform.position = _centerPos; //Sprite in new positon

		//New direction for the sprite right axis
		Vector3 _direction = _finalPosition - _initialPosition;
		_direction = Vector3.Normalize(_direction);	//Now its length its 1

		//Orientation for the sprite right axis
		_sprite.transform.right = _direction;

		if (_mirrorZ)
			_sprite.transform.right *= -1;

		//New scale for the sprite in the up axis
		Vector3 _scale = new Vector3(1, 1, 1);
		_scale.y = Vector3.Distance(_initialPosition, _finalPosition);
		_sprite.transform.localScale = _scale;
	}
}
