/*
 * Grows a trigger sphere and its visible model each frame, damages each hittable collider the
 * sphere reaches, and deactivates itself once the radius passes maxExpansion.
 */
using UnityEngine;
using MELVANIA.Interface;

namespace MELVANIA.Spell
{
    public class EmpBlastController : MonoBehaviour
    {

        float damage;
        float expansionRate;
        public float maxExpansion;

        public SphereCollider sphereCollider;
        public Transform blastModel;

        public void Init(float _damage, float _expansionRate)
        {
            damage = _damage;
            expansionRate = _expansionRate;
            // Starting near zero instead of at the old size keeps a reused object from beginning
            // already expanded or past maxExpansion.
            sphereCollider.radius = 0.01f;

            blastModel.localScale = new Vector3(sphereCollider.radius * 2, sphereCollider.radius * 2, sphereCollider.radius * 2);
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Radius grows linearly: rate 5 with maxExpansion 10 deactivates after about two
            // seconds. The model scale is set to the diameter so it tracks the collider.
            sphereCollider.radius += expansionRate * Time.deltaTime;
            blastModel.transform.localScale = new Vector3(sphereCollider.radius * 2, sphereCollider.radius * 2, sphereCollider.radius * 2);

            if (sphereCollider.radius > maxExpansion)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter(Collider col)
        {
            // Fires once per collider entering the sphere, so a target staying inside is hit once
            // per entry, not every frame.
            if(col.HasComponent<IEmpBlastHittable>())
            {
                col.GetComponent<IEmpBlastHittable>().EmpBlastHit(damage);
            }
        }
    }
}
