/*
 * Base class for continuous-beam weapons. Each frame, Update runs the shared checks and then
 * FireLaze1. FireLaze1 calls the subclass Fire once when firing begins, and turns the beam off
 * when no enemy remains, the weapon is levelling up, or firing stops. The helpers aim a beam
 * sprite at a target and stretch its length to reach it.
 */
using UnityEngine;

public class FireLaze : ParentFireCreacker {
    [SerializeField]
    protected float heightCartrigde;

    [SerializeField]
    protected GameObject objCartrigde;

    /// <summary>
    /// This latch makes Fire run once per firing spell rather than every frame.
    /// </summary>
    protected bool isLaze;

    protected GameObject cartridge;

    protected void Update()
    {
        ChooseFeature();
        CommonFireCreacker();
        FireLaze1();
    }

    protected void FireLaze1()
    {
        if (!CheckEnemy())
        {
            if (cartridge != null && cartridge.activeInHierarchy)
            {
                SetOffObj(cartridge);
            }
            return;
        }

        if (isUpleveling)
        {
            isLaze = false;
            if (cartridge)
            {
                OnOffAnimationGun("Off");
                SetOffObj(cartridge);
            }
            return;
        }

        if (isFire && !isLaze)
        {
            isLaze = true;
            Fire();
        }
        if ((!isFire) && cartridge)
        {
            isLaze = false;
            OnOffAnimationGun("Off");
            SetOffObj(cartridge);
        }
    }
    protected virtual void SetOffObj(GameObject obj)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(false);
        }
        obj.SetActive(false);
    }

    protected void RotationObj(GameObject begin, GameObject obj)
    {
        cartridge.transform.SetParent(obj.transform);
        cartridge.transform.rotation = obj.transform.rotation;
       
    }
    protected void RotationScaleFlowTarget(Transform transformOrigin, GameObject target)
    {

        if (!CheckEnemy())
        {            
            return ;
        }
        
        // The angle is in degrees; subtracting 90 turns the sprite's local up axis toward the
        // target. For example, a target straight to the right gives an Atan2 of 0 and a z rotation
        // of -90.
        float angle = Mathf.Atan2(target.transform.position.y - transformOrigin.position.y, target.transform.position.x - transformOrigin.position.x) * 180 / Mathf.PI;
        transformOrigin.rotation = Quaternion.Euler(0, 0, angle - 90);
        ScaleToTarget(transformOrigin, target);
    }

    protected void ScaleToTarget(Transform transformOrigin, GameObject target)
    {
        if (!CheckEnemy())
        {          
            return ;
        }

        float target_dist = Vector2.Distance(target.transform.position, transformOrigin.position);
        // Length is set through the y scale, so a distance of 3 with heightCartrigde 1.5 gives a
        // scale of 2. The z scale is forced to 0.
        transformOrigin.localScale = new Vector3(transformOrigin.localScale.x, target_dist / heightCartrigde, 0);
    }

    protected void SetOnChileObj(GameObject obj)
    {
        obj.SetActive(true);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
