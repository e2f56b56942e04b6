/*
 * A component with no members of its own beyond what Singleton<SelectTestWindow1> provides.
 */
using UnityEngine;
[AddComponentMenu("Test/Select Test Window")]
public class SelectTestWindow1 : Singleton<SelectTestWindow1>
{
   
}
