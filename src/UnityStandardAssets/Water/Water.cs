/*
 * Components for the water object: Displace switches the global vertex-displacement shader
 * keywords to match its enabled state, and GerstnerDisplace reuses that behavior. SpecularLighting
 * copies a light's forward direction into the water's shared material every frame.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    [RequireComponent(typeof (WaterBase))]
    public class Displace : MonoBehaviour
    {
        public void Awake()
        {
            // Awake applies the keyword pair once even when the component starts disabled, so the
            // keywords reflect its initial state.
            if (enabled)
                OnEnable ();
            else
                OnDisable ();
        }

        public void OnEnable ()
        {
            // These keywords are global, so they affect every shader that uses them, not only this
            // object.
            Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
        }

        public void OnDisable ()
        {
            Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
        }
    }

    [ExecuteInEditMode]
    [RequireComponent(typeof (WaterBase))]
    public class GerstnerDisplace : Displace
    { }

    [ExecuteInEditMode]
    [RequireComponent(typeof (WaterBase))]
    public class SpecularLighting : MonoBehaviour
    {
        public Transform specularLight;
        private WaterBase m_WaterBase;

        public void Start ()
        {
            m_WaterBase = (WaterBase) gameObject.GetComponent(typeof(WaterBase));
        }

        public void Update ()
        {
            // Fetches the component again whenever the cached reference is null or destroyed.
            if (!m_WaterBase)
            {
                m_WaterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
            }

            // Writing to the shared material changes the light direction for every renderer that
            // uses that material.
            if (specularLight && m_WaterBase.sharedMaterial)
                m_WaterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
        }
    }
}
