using UnityEngine.UI;
namespace AvgSystem{
	//名前欄のテキスト
	public class TextFit : Text {
	}
}
