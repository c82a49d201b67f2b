/*
 * Shows a 3D car model under the child named "CAR" so a UI camera can render it. Awake finds that
 * child and loads the locked material. Show destroys any previous model and schedules the new one
 * through GameUtils.DelayCall. ChangeLayer then moves the subtree to layer 10 and, for locked
 * cars, swaps in the locked material. Hide destroys the whole object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIModel_Ctrl : MonoBehaviour
    {
        Transform carTs;
        GameObject modelGo;

        bool isUnlock;

        Material lockedMat;

        void Awake()
        {
            carTs = transform.Find( "CAR" );
            lockedMat = UnitySingleton<ResMgr>.Instance.GetAssetCache<Material>( "Materials/SuperCar_Lock.mat" );
        }

        public void Show( string modelPath, bool isUnlock = true )
        {
            if( !gameObject.activeSelf )
            {
                gameObject.SetActive( true );
            }

            // Stored so that the delayed ChangeLayer call can see it.
            this.isUnlock = isUnlock;

            if( modelGo != null )
            {
                UnityEngine.Object.Destroy( modelGo );
                modelGo = null;
            }

            // modelGo is assigned inside the callback, so it stays null until DelayCall runs the
            // callback.
            GameUtils.DelayCall( () =>
            {
                modelGo = UnityEngine.Object.Instantiate( UnitySingleton<ResMgr>.Instance.GetAssetCache<GameObject>( modelPath ), carTs );
                ChangeLayer( carTs );
            }, 0 );
        }

        /// <summary>
        /// Recurses through every descendant of carTs, not only the new model.
        /// </summary>
        void ChangeLayer( Transform root )
        {
            foreach( Transform child in root )
            {
                child.gameObject.layer = 10;

                if( !isUnlock )
                {
                    // Children named "Shadow" still change layer but keep their own material.
                    if( child.name != "Shadow" )
                    {
                        if( child.GetComponent<MeshRenderer>() != null )
                        {
                            child.GetComponent<MeshRenderer>().material = lockedMat;
                        }
                    }
                }

                ChangeLayer( child );
            }
        }

        public void Hide()
        {
            if( gameObject != null )
            {
                UnityEngine.Object.Destroy( gameObject );
            }
        }
    }
}
