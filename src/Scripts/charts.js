// Charts of the faculty dashboard (Chart.js): each subject section's lesson plan sessions in time, leading and lagging.
function drawSessionsChart(canvasId, students) {
    var canvas = document.getElementById(canvasId);
    if (!canvas || typeof Chart == 'undefined')
        return;
    new Chart(canvas.getContext('2d'), {
        type: 'bar',
        data: {
            labels: students.map(function (s) { return s.subjectname; }),
            datasets: [
                { label: 'In time', backgroundColor: '#4caf50', data: students.map(function (s) { return s.intimesessions; }) },
                { label: 'Leading', backgroundColor: '#2196f3', data: students.map(function (s) { return s.leadingsessions; }) },
                { label: 'Lagging', backgroundColor: '#f44336', data: students.map(function (s) { return s.laggingsessions; }) }
            ]
        },
        options: { responsive: false, scales: { yAxes: [{ ticks: { beginAtZero: true, precision: 0 } }] } }
    });
}
