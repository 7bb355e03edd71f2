/*
 * Platformer control for the character. Update reads the jump and arrow keys and casts 0.4-unit
 * rays left and right to find walls. FixedUpdate turns those flags into a velocity passed to
 * CharacterController2D.move. Horizontal input builds a speed factor that the velocity is smoothed
 * toward, scaled by runSpeed. Jumps start from the ground or, once per fresh press, off a wall
 * while airborne.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public bool enableMovement;	
	public float gravity = -25f;
	public float runSpeed = 8f;
	public float groundDamping = 20f;
	public float inAirDamping = 5f;
	public float jumpHeight = 3f;

	[HideInInspector]
	private float normalizedHorizontalSpeed = 0;
	private CharacterController2D _controller;
	private Animator _animator;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private Transform maxSprite;
	private float _baseRunSpeed;
	private RaycastHit2D _hitRight;
	private RaycastHit2D _hitLeft;
	private bool _wallJumpArmed = false;
	/// <summary>
	/// _jumpUp marks a press that Update has seen but no FixedUpdate has consumed yet; _up means a
	/// jump is currently wanted.
	/// </summary>
	private bool _jumpUp=false,_right=false,_left=false,_up=false,_run=false;
	

	void Awake()
	{
		enableMovement = true;
		maxSprite = transform.Find("Max");
		_animator = maxSprite.GetComponent<Animator>();
		_controller = GetComponent<CharacterController2D>();
		_baseRunSpeed = runSpeed;
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		_wallJumpArmed = false;
		
		
	}
	void Start()
	{
		Messenger.AddListener("off input",controlDisabler);
	}
	#region Event Listeners

	void onControllerCollider( RaycastHit2D hit )
	{
	}
	void onTriggerEnterEvent( Collider2D col )
	{
		
	}
	void onTriggerExitEvent( Collider2D col )
	{
		
	}
		void controlDisabler(){
			_right = false;
			_left = false;
			_up = false;
		}

	#endregion
	void Update()
	{
		if(enableMovement)
		{
			_hitRight=  Physics2D.Raycast(transform.position,Vector3.right,0.4f);
			_hitLeft = Physics2D.Raycast(transform.position,-Vector3.right,0.4f);

			if(Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space))
			{
				_up = true;
				_jumpUp = true;
			    // A wall jump is armed only by a new press made while touching a wall in the air,
			    // so holding jump while sliding does not repeat it.
			    if(((_hitRight || _hitLeft) && !_controller.isGrounded))
				    _wallJumpArmed = true;
			}
			else if((Input.GetKey(KeyCode.Z)|| Input.GetKey(KeyCode.Space)) && !_controller.isGrounded)
			{
				_up = true;
			}
			else if((Input.GetKey(KeyCode.Z)|| Input.GetKey(KeyCode.Space)) && _controller.isGrounded && !_jumpUp)
			{
				// Holding on the ground does not jump again, once a fixed step has seen the press.
				_up = false;
			}
			else if(Input.GetKeyUp(KeyCode.Z)|| Input.GetKeyUp(KeyCode.Space))
			{
				_up = false;
			}
		    _run = true;
			_right = Input.GetKey(KeyCode.RightArrow);
			_left = Input.GetKey(KeyCode.LeftArrow);
		}
		
	}
	void FixedUpdate(){
		 _velocity = _controller.velocity;
		_jumpUp = false;
		if(_controller.isGrounded)
			_velocity.y = 0;
		if(_right){
			
			// Direction keys steer only on the ground or away from walls, so pushing into a wall
			// in the air does not cancel a slide.
			if((!_hitRight && !_hitLeft) || _controller.isGrounded)
			{
				// The factor climbs 0.1 per fixed step while the key is held, and the clamp below
				// sets it back to 0.9 whenever it passes 1.
				normalizedHorizontalSpeed += 0.1f;
				if(maxSprite.localScale.x < 0f)
			        maxSprite.localScale = new Vector3(-maxSprite.localScale.x,maxSprite.localScale.y,maxSprite.localScale.z);
		        if(_controller.isGrounded)
		        {
			        if(!_run)
			        	_animator.Play(Animator.StringToHash("Walk"));
			        else
			        	_animator.Play(Animator.StringToHash("Run"));
		        }
		    
			}
		}
		else if(_left){
			if((!_hitRight && !_hitLeft) || _controller.isGrounded){
				normalizedHorizontalSpeed += -0.1f;
				if( maxSprite.localScale.x > 0f)
			        maxSprite.localScale = new Vector3(-maxSprite.localScale.x,maxSprite.localScale.y,maxSprite.localScale.z);
		        if(_controller.isGrounded)
		        {
			        if(!_run)
			        	_animator.Play(Animator.StringToHash("Walk"));
			        else
			        	_animator.Play(Animator.StringToHash("Run"));
		        }
			}
		}
		else
		{
			if(_controller.isGrounded)
			{
				_animator.Play(Animator.StringToHash("Idle"));
				// With no key held, airborne momentum is kept; the factor is zeroed only on the
				// ground.
				normalizedHorizontalSpeed = 0; 
			}
		}
		
		if(normalizedHorizontalSpeed > 1)
            normalizedHorizontalSpeed = 0.9f;
        else if(normalizedHorizontalSpeed < -1)
            normalizedHorizontalSpeed = -0.9f;
		if(_hitRight || _hitLeft)
		{
			if(!_controller.isGrounded)
			{
				
				if(_hitRight)          
					maxSprite.localScale = new Vector3(-1,maxSprite.localScale.y,maxSprite.localScale.z);
				else if(_hitLeft)          
					maxSprite.localScale = new Vector3(1,maxSprite.localScale.y,maxSprite.localScale.z);
				if(_hitRight || _hitLeft)
				{
					// In the air against a wall, the sprite faces away from the wall and any
					// horizontal speed between −5 and 5 sets the factor to 0.
					if(_controller.velocity.x > -5 && _controller.velocity.x < 5)
						normalizedHorizontalSpeed = 0;	
				}
				_animator.Play(Animator.StringToHash("Slide"));
			}
		}
		if(_up){
			if(_controller.isGrounded){
				// With jumpHeight 3 and gravity −25 this gives sqrt(75), about 8.66 units per
				// second upward.
				_velocity.y = Mathf.Sqrt(jumpHeight*-gravity);	
				_animator.Play(Animator.StringToHash("Jump"));
				Messenger.Broadcast("play jump");
			}
			else if(!_controller.isGrounded)
			{
				if(_hitRight || _hitLeft)
				{
					if(_wallJumpArmed)
					{
						_wallJumpArmed = false;
						// Kicks away from the wall: a wall on the left gives +3. This runs after
						// the clamp, so for one step the target speed is 3 × runSpeed, for example
						// 72 at runSpeed 24. The next step clamps the factor back to 0.9.
						if(_hitLeft)
							normalizedHorizontalSpeed = 3;
						else
							normalizedHorizontalSpeed = -3;
						_velocity.y = Mathf.Sqrt(jumpHeight*-gravity);	
						_animator.Play(Animator.StringToHash("Jump"));
						Messenger.Broadcast("play jump");
					}
				}
			}
			
		}
        else if(!_controller.isGrounded && _velocity.y > 0)
        {
            // Releasing jump while rising cuts the upward speed to zero, which shortens the jump.
            _velocity.y = 0f;
        }
        if(_velocity.y < 0 && !_hitRight && !_hitLeft)
        {
        	_animator.Play(Animator.StringToHash("Fall"));
        }
        if(_run)
        {
        	runSpeed = 24f;
        }
        else
        {
        	runSpeed = _baseRunSpeed;
        }
		float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping;
		// Each step closes a fraction fixedDeltaTime × damping of the gap. With a 0.02 s step and
		// the default dampings, that is 0.4 on the ground and 0.1 in the air.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.fixedDeltaTime * smoothedMovementFactor);
		_velocity.y += gravity*Time.fixedDeltaTime;
		_controller.move(_velocity*Time.fixedDeltaTime);
	}

}
