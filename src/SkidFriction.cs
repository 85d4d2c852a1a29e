using UnityEngine;

public class SkidFriction : MonoBehaviour
{
    public GameObject skidTrail;
    WheelHit hit; // WheelHit contains data for of many aspects of what a wheel is contacting
    public ParticleSystem skidSmoke;

   

    private void Awake()
    {
        
    }
    void Update()
    {
        

            // Fetches the WheelCollider every frame; a wheel that is off the ground gives zero
            // slip and stops the effects.
            this.gameObject.GetComponent<WheelCollider>().GetGroundHit(out hit); //get data from the wheel touching ground
            float intensity = hit.sidewaysSlip; //get the side ways slip
                                                // the farther the car's wheel is slipping on the ground laterally (sideways), the greater intensity is
            intensity = Mathf.Abs(intensity); //get the absolute value of intensity
            // Slip above 0.2 either way turns on smoke and trail.
            if (intensity > 0.2f)
            {
                // play those gorgeous skid marks!
            if (!skidSmoke.isPlaying)
            {
                    skidSmoke.Play();
            }
                skidTrail.SetActive(true);
            }
            else
            {
                skidSmoke.Stop();
                skidTrail.SetActive(false);
            }
        

    }
   
}
