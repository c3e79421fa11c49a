// Stand-ins for outside libraries: marker file, grown by the plug-in issue.
namespace Plugins { }
