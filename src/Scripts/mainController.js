// The faculty dashboard (facultydashboard.aspx): the tables of Academics_facultydashboard.GetStudentsAttendance
// (students, assignments, achievements, leavehistory, as JSON) and today's classes (GetToDayClasses).
angular.module('dashboard', []).controller('mainController', ['$scope', '$sce', function ($scope, $sce) {
    var res = Academics_facultydashboard.GetStudentsAttendance();
    $scope.expired = res.value == 'SE';
    if ($scope.expired || res.error)
        return;
    var data = JSON.parse(res.value);
    $scope.students = data.students || [];
    $scope.assignments = data.assignments || [];
    $scope.achievements = data.achievements || [];
    $scope.leavehistory = data.leavehistory || [];
    $scope.todayClasses = $sce.trustAsHtml(Academics_facultydashboard.GetToDayClasses().value);
    drawSessionsChart('chartSessions', $scope.students);
}]);
