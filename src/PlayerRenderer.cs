using System.Collections.Generic;
using UnityEngine;

public class PlayerRenderer : MonoBehaviour
{
    public Material material;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The shader takes the angle in radians, measured clockwise, so degrees of z are inverted
        // and converted; 90 degrees gives 3π/2.
        material.SetFloat("_Angle",(360f - transform.rotation.eulerAngles.z)*Mathf.Deg2Rad);
        GetComponent<MeshRenderer>().SetMaterials(new List<Material> { material });
    }
}
