/*
 * Reads raw 2D input each frame from either the controller axes or the keyboard axes, depending on
 * controllerMode, which GlobalScore sets. It scales diagonal input to unit length and turns the
 * model to face the horizontal direction. The Rigidbody2D is moved in FixedUpdate. The running
 * sound is on only while there is input and paused is false.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public Rigidbody2D playerRB;
    public GameObject model;


    public float speed;
    float x;
    float y;
    /// <summary>
    /// true means the model's x scale was last set to 1 (moving left), so no scale is written until
    /// the first move to the right.
    /// </summary>
    bool flipped = true;
    public bool paused;

    private Vector2 movementVector;
    public bool controllerMode; // if controller is used then true

    [SerializeField] private AudioSource runningSound;

    void Update()
    {
        //Make player movement smoother and normalize it
        if (controllerMode == true){
            x = Input.GetAxisRaw("HorizontalController");
            y = Input.GetAxisRaw("VerticalController");
        }
        else
        {
            x = Input.GetAxisRaw("Horizontal");
            y= Input.GetAxisRaw("Vertical");
        }

        // laufgeräusche
        if (x != 0 || y != 0)
        {
            if (paused == false)
            {
                runningSound.enabled = true;
            }
            else{
                runningSound.enabled = false;
            }
        }
        else
        {
            runningSound.enabled = false;
        }


        // The vector is only normalized when both axes are nonzero. Raw single-axis input already
        // has length 1 or 0.
        if (y != 0 && x != 0)
        {
            CorrectInput(y, x);
        }
        else
        {
            movementVector.x = x;
            movementVector.y = y;
        }
        // An x of 0 keeps the current facing.
        if (movementVector.x < 0){
            if(flipped != true){
                model.transform.localScale = new Vector3(1,1,1);
                flipped = true;
            }
        }else if (movementVector.x > 0){
            if(flipped){
                model.transform.localScale = new Vector3(-1,1,1);
                flipped = false;
            }
        }
    }




    void FixedUpdate(){
        playerRB.MovePosition(playerRB.position + movementVector * speed * Time.fixedDeltaTime);
    }


    /// <summary>
    /// Divides the vector by its length. For example, input (1, 1) has length √2, giving about
    /// (0.707, 0.707). Update only calls this with both inputs nonzero, so v is never 0.
    /// </summary>
    public void CorrectInput(float verticalInput, float horizontalInput)
    {
        float y = Mathf.Pow(verticalInput, 2);
        float x = Mathf.Pow(horizontalInput, 2);
        //formula for circle
        //1= sqrt(x^2 + y^2)
        float v = (Mathf.Sqrt(y + x));//sqrt of (x^2 +y^2)
        movementVector.x = horizontalInput / v;
        movementVector.y = verticalInput / v;
    }
}
