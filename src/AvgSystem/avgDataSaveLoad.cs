/*
 * Reads and writes object graphs with BinaryFormatter, either to a file on disk or from a
 * TextAsset bundled under Resources. Both load paths resolve types through binaryLoad.DataBinder,
 * while saving leaves Binder unset. The file also holds avgMarkRot, a component that spins its
 * object about Z.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

namespace AvgSystem
{
    public class avgDataSaveLoad
    {
        public object LoadFromBinaryFile( string path )
        {
            // FileMode.Open needs the file to exist, and the using block closes it even if
            // Deserialize throws.
            using( FileStream file = new FileStream( path, FileMode.Open, FileAccess.Read ) )
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Binder = new binaryLoad.DataBinder();
                return bin.Deserialize( file );
            }
        }

        public void SaveToBinaryFile( object obj, string path )
        {
            // FileMode.Create truncates an existing file, so a save fully replaces its earlier
            // contents.
            using( FileStream file = new FileStream( path, FileMode.Create, FileAccess.Write ) )
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Serialize( file, obj );
            }
        }

        public object LoadFromBinaryResources( string path )
        {
            // path is a Resources path; if no TextAsset is found there, att is null and reading
            // its bytes throws.
            TextAsset att = Resources.Load( path ) as TextAsset;
            MemoryStream input = new MemoryStream( att.bytes );
            BinaryFormatter binary = new BinaryFormatter();
            binary.Binder = new binaryLoad.DataBinder();
            object obj = binary.Deserialize( input );
            input.Close();
            return obj;
        }
    }

    public class avgMarkRot : MonoBehaviour
    {
        public float speed = 180.0f;
        // Use this for initialization
        void Start() {
        
        }
        
        // Update is called once per frame
        void Update() {
            // Negated so it turns toward negative Z. Scaling by deltaTime keeps the rate at speed
            // degrees per second, so 180 gives half a turn each second.
            transform.Rotate( 0, 0, - ( speed * Time.deltaTime ) );
        }
    }
}
