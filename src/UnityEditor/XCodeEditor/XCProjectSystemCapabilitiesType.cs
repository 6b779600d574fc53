/*
 * Lists three Xcode system capabilities: Apple Pay, push and iCloud.
 */
namespace UnityEditor.XCodeEditor
{
	public enum XCProjectSystemCapabilitiesType
	{
		XCProjectSystemCapabilitiesTypeApplePay,
		XCProjectSystemCapabilitiesTypeApplePush,
		XCProjectSystemCapabilitiesTypeAppleiCloud
	}
}
