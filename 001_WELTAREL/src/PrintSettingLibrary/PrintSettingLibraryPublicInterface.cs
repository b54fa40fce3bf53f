using PageEditorSharedDataLib;

namespace PrintSettingLibrary
{
}
