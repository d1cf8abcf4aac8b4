/*
 * Declares an empty class with only a constructor and no behaviour.
 */
using UnityEngine;

public class IOS_iCloud_GALBETIA {
    
    public IOS_iCloud_GALBETIA() {
        
    }
}
