using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
	public int Score;
	public int Wave;
	public int EnemysCount;
	public WaveManager waveManager;
	public Status player;
	private bool playing;
	
	public void Awake()
    {
        // This object is kept across scene loads, so End can go on running after the "End" scene
        // is loaded.
        // A manager kept from an earlier session is destroyed, so this one is the only one.
        foreach ( GameManager kept in FindObjectsOfType( typeof( GameManager ) ) )
            if ( kept != this )
                Destroy( kept.gameObject );
        DontDestroyOnLoad( transform.gameObject );  
    }

	public void Start () 
	{
            playing = true;
            Score = 0;
            Wave = 1;
            if ( FindObjectOfType( typeof( WaveManager ) ) )
                waveManager = FindObjectOfType( typeof( WaveManager ) ) as WaveManager;
	}

	public void AddScore(int score) 
	{	
            Score += score;
	}
	
    public void Update()
    {
        if ( waveManager )
        {
            Wave = waveManager.WaveNum;
            EnemysCount = waveManager.NumEnemyInWaveMax;                

        }

        // The playing flag lets the end sequence start only once. It also waits until a Fadein
        // component is on this object, so without one the player can die without the scene ever
        // changing.
        if ( playing && player && player.Hp <= 0 && ( GetComponent( typeof( Fadein ) ) as Fadein ) )
        {
               playing = false;                   
               StartCoroutine( End() );
        }
   }

    public IEnumerator End()
	{
            ( GetComponent( typeof( Fadein ) ) as Fadein ).FadeOut();
           // The 4 second wait gives the fade-out time to play before the scene switches.
           yield return new WaitForSeconds( 4 );
            Application.LoadLevel("End");
            ( GetComponent( typeof( Fadein ) ) as Fadein ).FadeIn();	
	}
}
