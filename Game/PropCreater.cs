/*
 * Gives an object a loot drop. Start picks one random kind from props and creates that prop
 * hidden. Whenever the object is disabled, the prop is shown at the object's x and z at height 1.
 * Get returns the existing component or adds one.
 */
using UnityEngine;

public class PropCreater : MonoBehaviour {

    public PropKind[] props;
    private GameObject _prop;
    void Start()
    {
        if(props.Length <= 0)
        {
            Debuger.LogError(".宝箱是空的，策划真是坑.........");
            return;
        }
        _prop = Instantiate(Resources.Load("Props/" + props[Random.Range(0, props.Length)].ToString())) as GameObject;
        _prop.SetActive(false);
    }
    
    void OnDisable()
    {
        CreateProp();
    }

    void CreateProp()
    {
        if(_prop)
        {
            _prop.transform.position = new Vector3(transform.position.x, 1, transform.position.z);
            _prop.SetActive(true);
        }
    }
	public static PropCreater Get (GameObject p_obj)
    {
        PropCreater t_lsn = p_obj.GetComponent<PropCreater>();
        if (t_lsn == null)
        {
            t_lsn = p_obj.AddComponent<PropCreater>();
        }
        return t_lsn;
    }
}
