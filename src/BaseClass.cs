/*
 * Base component giving short cached accessors to the object's own GameObject, Transform and
 * common components. Each getter looks the component up on first use and keeps it, and Cache fills
 * all of them at once. The object-pool code calls Cache on every new instance.
 */
using UnityEngine;

public class BaseClass : MonoBehaviour
{
	GameObject _gc;
	public GameObject gc
	{
		get
		{
			// A missing component stays null, so its getter repeats the lookup on every access.
			if(_gc == null)
				_gc = gameObject;
			
			return _gc;
		}
	}
	
	Transform _tc;
	public Transform tc
	{
		get
		{
			if(_tc == null)
				_tc = transform;
			
			return _tc;
		}
	}
	
	SpriteRenderer _sc;
	public SpriteRenderer sc
	{
		get
		{
			if(_sc == null)
				_sc = GetComponent<SpriteRenderer>();
			
			return _sc;
		}
	}
	
	TextMesh _txt;
	public TextMesh txt
	{
		get
		{
			if(_txt == null)
				_txt = GetComponent<TextMesh>();
			
			return _txt;
		}
	}
	
	Renderer _rc;
	public Renderer rc
	{
		get
		{
			if(_rc == null)
				_rc = renderer;
			
			return _rc;
		}
	}
	
	Collider2D _cc2d;
	public Collider2D cc2d
	{
		get
		{
			if(_cc2d == null)
				_cc2d = collider2D;
			
			return _cc2d;
		}
	}
	
	BoxCollider2D _bcc2d;
	public BoxCollider2D bcc2d
	{
		get
		{
			if(_bcc2d == null)
				_bcc2d = GetComponent<BoxCollider2D>();
			
			return _bcc2d;
		}
	}
	
	Rigidbody2D _rb2d;
	public Rigidbody2D rb2d
	{
		get
		{
			if(_rb2d == null)
				_rb2d = rigidbody2D;
			
			return _rb2d;
		}
	}
	
	Animator _anim;
	public Animator anim
	{
		get
		{
			if(_anim == null)
				_anim = GetComponent<Animator>();
			
			return _anim;
		}
	}

	/// <summary>
	/// Fills every cache in one pass so later access skips the per-getter lookups; components added
	/// after this call are picked up only if their cached field is still null.
	/// </summary>
	public void Cache()
	{
		_gc = gameObject;
		_tc = transform;
		_sc = GetComponent<SpriteRenderer>();
		_txt = GetComponent<TextMesh>();
		_rc = renderer;
		_cc2d = collider2D;
		_bcc2d = GetComponent<BoxCollider2D>();
		_rb2d = rigidbody2D;
		_anim = GetComponent<Animator>();
	}
}
