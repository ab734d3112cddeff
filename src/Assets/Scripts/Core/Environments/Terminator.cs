/*
 * Dissolves an object and then destroys it. Setup swaps every child mesh renderer to a dissolve
 * shader, and Update lowers the shader's "_dissolve" float from 0.5 to 0 over the given number of
 * seconds.
 */
using UnityEngine;

namespace Core.Environments
{
    public class Terminator : MonoBehaviour
    {
        private float _terminateSpeed;
        private float _time;

        private MeshRenderer[] _meshRends;

        private bool _setuped = false;

        private void Start()
        {
            _meshRends = GetComponentsInChildren<MeshRenderer>();
        }

        public void Setup(float terminateSpeed)
        {
            _time = 0;
            _terminateSpeed = terminateSpeed;
            _setuped = true;
            _meshRends = GetComponentsInChildren<MeshRenderer>();
            var dissolveShader = Shader.Find("LastMaverick/vegetation_Dissolve");
            foreach (var meshRend in _meshRends)
            {
                // Reading renderer.material gives each renderer its own material instance, so only
                // this object's meshes dissolve.
                meshRend.material.shader = dissolveShader;
            }
        }

        // Update is called once per frame
        void Update()
        {
            _time += Time.deltaTime;
            for (var i = 0; i < _meshRends.Length; i++)
            {
                // Linear fade: with terminateSpeed 0.75, the value at 0.375 seconds is 0.25.
                var dissolveValue = Mathf.Lerp(0.5f, 0f, _time / _terminateSpeed);
                _meshRends[i].material.SetFloat("_dissolve", dissolveValue);
            }
            // The object is destroyed once the elapsed time reaches the duration.
            if (_time >= _terminateSpeed)
            {
                Destroy(gameObject);
            }
        }
    }
}
