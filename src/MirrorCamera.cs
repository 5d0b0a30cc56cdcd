/*
 * Cycles one camera through three positions and render textures, advancing one step per frame, so
 * each texture is refreshed every third frame.
 */
using UnityEngine;
using UnityEngine.UI;



[System.Serializable]
public class MirrorCamera : MonoBehaviour
{



   

    public Camera Camev;
    public Texture Texturev1;
    public Texture Texturev2;
    public Texture Texturev3;
    public Material Met1;
    public Material Met2;
    public Material Met3;
    public GameObject Position1;
    public GameObject Position2;
    public GameObject Position3;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

        // Each branch pairs a position with its texture, for example Texturev1 moves to Position2
        // and renders into Texturev2. The early returns allow only one step per frame, and a
        // texture matching none of the three leaves the camera unchanged.
        if(Camev.targetTexture==Texturev1)
        {
            transform.position = Position2.transform.position;
            Camev.targetTexture = (RenderTexture)Texturev2;
            return;
        }

        if (Camev.targetTexture == Texturev2)
        {
            transform.position = Position3.transform.position;
            Camev.targetTexture = (RenderTexture)Texturev3;
            return;
        }

        if (Camev.targetTexture == Texturev3)
        {
            transform.position = Position1.transform.position;
            Camev.targetTexture = (RenderTexture)Texturev1;
        }



    }


    public virtual void Main()
    {


    }


		
}
