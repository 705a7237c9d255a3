// Stand-in for the EasyRoads3D road tool: GameController names its namespace and calls nothing of it.
namespace EasyRoads3D {
	class Placeholder {
	}
}
